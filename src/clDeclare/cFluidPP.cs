/*
 * Holds only public double fields and no logic, so one object can be passed to several
 * calculations; a field that a call does not set keeps its old value, which the partial-call test
 * relies on.
 */
namespace clDeclare
{
    // Refrigerant states and properties of one heat-exchanger side, filled by cPProp.
    public class cFluidPP
    {
        public double dewT, Pev, Glide, bubT, dewH, bubH, LH, dewROV, dewMUV, dewCPV, dewCTV;
        public double Freeze, Pc, Tc, MW, Hi, bubROL, bubMUL, bubCTL, bubCPL, bubTES;
        public double Xi, Ti, Pstart, Xstart, Tstart, Po, To;
        public double stROL, stMUL, stCTL, stCPL, stTES, stROV, stMUV, stCTV, stCPV;
        public double shROV, shMUV, shCTV, shCPV, shH, shuROV, shuMUV, shuCTV, shuCPV, shuH;
        public double TdewMax, Pi, Pcrt, Tcrt, PVM, scH, scROL, scMUL, scCTL, scCPL;
    }
}
