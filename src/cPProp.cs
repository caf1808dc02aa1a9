/*
 * Computes refrigerant properties for evaporator and condenser sides, single-phase liquid
 * properties, and single properties by key. Each computation goes through the one
 * CPhysPropCalculator in oPPCalc. Fluid and working-folder settings go through the
 * CPhysPropGlobalSetting in oPPCSet. CalcTPh_E and CalcTPh_C each start by finding a saturation
 * pressure from the dew temperature, then query property after property at that pressure and write
 * the results straight into the cFluidPP passed in, so each pressure and enthalpy must be set
 * before the qualities and temperatures derived from it. Each method catches exceptions in its
 * body and hands them to cExceptions.ManageError to fill lngErr and sErrMsg; the two cycle methods
 * also return early with code 500000 past the critical temperature, keeping fields already
 * written.
 */
using System;
using System.Linq;
using CLApplib;

using clUtilities;
using clDeclare;

namespace clPhysProp
{
    /// <summary>
    /// Holds one settings object and one calculator for the life of the instance; every property
    /// query in the methods below uses the same oPPCalc.
    /// </summary>
    public class cPProp
    {
        /// <summary>
        /// Receives the working folder from SetWorkingFolderPPLIB and the per-side fluid selection
        /// from SetFluidPPLib.
        /// </summary>
        CPhysPropGlobalSetting oPPCSet = new CPhysPropGlobalSetting();
        /// <summary>
        /// Each GetPhysProp call passes a property id, then temperature, pressure, quality and
        /// side, plus a string by reference; clLibConst.xVoid fills the temperature or pressure
        /// slot a query does not set.
        /// </summary>
        CPhysPropCalculator oPPCalc = new CPhysPropCalculator();

        /// <summary>
        /// Fills tRPP for the evaporator on side 2: Pev from rTdew, saturated vapour and liquid at
        /// Pev, inlet enthalpy Hi and quality Xi, the start state after the added pressure rDPvap,
        /// and superheated vapour at To and Po. When iRecalcAll is not 1, the glide, critical data,
        /// liquid, start-state and Po blocks are skipped, and those fields keep what an earlier
        /// call wrote.
        /// </summary>
        public void CalcTPh_E(double rTdew, double rDTsuph, double rTCbub, double rDTsubc, double rXi, double rDPvap, double rDPsuph, cFluidPP tRPP, ref long lngErr, ref string sErrMsg, int iRecalcAll = 1)
        {
            double dblHL = clLibConst.xVoid, dblHV = clLibConst.xVoid;
            double dblPbub = clLibConst.xVoid; double dblTsat = clLibConst.xVoid;
            // _ppc fixes side 2 for every query here; _rtn names the method in error reports.
            short _ppc = 2; string _rtn = System.Reflection.MethodBase.GetCurrentMethod().Name; string _bubTC = "";

            double tempDTbub = clLibConst.xVoid;

            try
            {
                // ********** PPLIB initialisation
                lngErr = 0;
                // Stored first because Pev and every later saturation value are derived from dewT.
                tRPP.dewT = rTdew;

                // ********** From now on: all properties needed ...
                // sat curve => at To
                tRPP.Pev = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_pdew, Convert.ToSingle(tRPP.dewT), clLibConst.xVoid, 1, _ppc, ref _bubTC);
                // On a partial recalc Glide is not re-read, so the earlier value still decides the
                // glide fix at the end.
                if (iRecalcAll == 1)
                {
                    tRPP.Glide = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_glide, clLibConst.xVoid, Convert.ToSingle(tRPP.Pev), clLibConst.xVoid, _ppc, ref _bubTC);
                } // REM: idem Pi
                // Bubble temperature at Pev with quality 0; it is needed for the glide fix at the
                // end.
                tRPP.bubT = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_tsat, clLibConst.xVoid, Convert.ToSingle(tRPP.Pev), 0, _ppc, ref _bubTC);
                // Vap phase at To:
                tRPP.dewH = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_HV, clLibConst.xVoid, Convert.ToSingle(tRPP.Pev), 1, _ppc, ref _bubTC); // + Nb!
                tRPP.bubH = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_HL, clLibConst.xVoid, Convert.ToSingle(tRPP.Pev), 0, _ppc, ref _bubTC); // REM: temp input
                // Latent heat as the vapour minus liquid enthalpy at Pev, e.g. 410 - 210 = 200.
                tRPP.LH = tRPP.dewH - tRPP.bubH;
                tRPP.dewROV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_RoV, clLibConst.xVoid, Convert.ToSingle(tRPP.Pev), 1, _ppc, ref _bubTC);
                // Viscosities in both cycle methods are divided by 1000 before storing; CalcSPh
                // and GetOnePP return them as the calculator gives them.
                tRPP.dewMUV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_MuV, clLibConst.xVoid, Convert.ToSingle(tRPP.Pev), 1, _ppc, ref _bubTC) / 1000;
                tRPP.dewCPV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_CpV, clLibConst.xVoid, Convert.ToSingle(tRPP.Pev), 1, _ppc, ref _bubTC);
                tRPP.dewCTV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_cCV, clLibConst.xVoid, Convert.ToSingle(tRPP.Pev), 1, _ppc, ref _bubTC);
                if (iRecalcAll == 1)
                {
                    // ** Vap. at constant entha It? :
                    tempDTbub = rTCbub - rDTsubc; // REM: entha given at 'To' - Dtsc is the vap. sh. at Ti. rTCbub already sh.  (!!!)
                    // Pressure for rTCbub at quality 0; Hi below is read at this pressure, not at
                    // Pev.
                    dblPbub = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_pdew, Convert.ToSingle(rTCbub), clLibConst.xVoid, 0, _ppc, ref _bubTC);
                    // Freezing point, critical pressure, critical temperature and MW are queried
                    // with dewT as temperature and no pressure.
                    tRPP.Freeze = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_FreezeP, Convert.ToSingle(tRPP.dewT), clLibConst.xVoid, 0, _ppc, ref _bubTC);
                    tRPP.Pc = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_pCrit, Convert.ToSingle(tRPP.dewT), clLibConst.xVoid, 0, _ppc, ref _bubTC);
                    tRPP.Tc = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_tCrit, Convert.ToSingle(tRPP.dewT), clLibConst.xVoid, 0, _ppc, ref _bubTC);
                    tRPP.MW = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_MW, Convert.ToSingle(tRPP.dewT), clLibConst.xVoid, 0, _ppc, ref _bubTC);
                    // Saturation temperature at dblPbub with quality 1, compared with Tc before Hi
                    // is computed.
                    dblTsat = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_tsat, clLibConst.xVoid, Convert.ToSingle(dblPbub), 1, _ppc, ref _bubTC);
                    // Rounding to 4 decimals ignores differences below about 0.00005; e.g. dblTsat
                    // 96.12 against Tc 96.00 leaves 0.12, so the method returns with code 500000
                    // and message W5830 before Hi and the later fields are set.
                    if (Math.Round(dblTsat - tRPP.Tc, 4) > 0)
                    {
                        lngErr = 500000;
                        sErrMsg = cExceptions.FormatMessage("", "W5830", dblTsat.ToString("0.00"), tRPP.Tc.ToString("0.00"), 1);
                        return;
                    }
                    // Liquid enthalpy at tempDTbub and dblPbub; a non-negative rXi below
                    // overwrites it, so this Hi is kept only when rXi is negative.
                    tRPP.Hi = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_HL, Convert.ToSingle(tempDTbub), Convert.ToSingle(dblPbub), 0, _ppc, ref _bubTC);
                    // Saturated liquid properties at Pev with quality 0.
                    tRPP.bubROL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_RoL, clLibConst.xVoid, Convert.ToSingle(tRPP.Pev), 0, _ppc, ref _bubTC);
                    tRPP.bubMUL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_MuL, clLibConst.xVoid, Convert.ToSingle(tRPP.Pev), 0, _ppc, ref _bubTC) / 1000;
                    tRPP.bubCTL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_cCL, clLibConst.xVoid, Convert.ToSingle(tRPP.Pev), 0, _ppc, ref _bubTC);
                    tRPP.bubCPL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_CpL, clLibConst.xVoid, Convert.ToSingle(tRPP.Pev), 0, _ppc, ref _bubTC);
                    tRPP.bubTES = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_TeL, clLibConst.xVoid, Convert.ToSingle(tRPP.Pev), 0, _ppc, ref _bubTC);
                } // REM: idem Pi
                // ********** At Ti: for boiling at the inlet nozzle of a vertical evaporator this T is needed (or xi)
                // - compute Hi at Ti (add values)
                if (rXi >= 0)
                {
                    // Both enthalpies are read at Pev with rXi as the quality argument.
                    dblHL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_HL, clLibConst.xVoid, Convert.ToSingle(tRPP.Pev), Convert.ToSingle(rXi), _ppc, ref _bubTC);
                    dblHV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_HV, clLibConst.xVoid, Convert.ToSingle(tRPP.Pev), Convert.ToSingle(rXi), _ppc, ref _bubTC);
                    // Quality-weighted enthalpy, e.g. rXi 0.25, HV 400 and HL 200 give 100 + 150 =
                    // 250; this replaces any Hi set above.
                    tRPP.Hi = (rXi * dblHV) + ((1 - rXi) * dblHL);
                    tRPP.Xi = rXi;
                }
                else
                { // if Hi known: fix Xi 
                    // A negative rXi means Hi already holds a value, from the iRecalcAll block above
                    // or from an earlier call when iRecalcAll is not 1. The quality comes from the
                    // lever rule on the saturation enthalpies at Pev. If dewH equals bubH, this
                    // double division yields Infinity or NaN rather than an exception.
                    tRPP.Xi = (tRPP.Hi - tRPP.bubH) / (tRPP.dewH - tRPP.bubH);
                }
                // fix Ti (Xi & Hi known)
                tRPP.Ti = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_tsat, clLibConst.xVoid, Convert.ToSingle(tRPP.Pev), Convert.ToSingle(tRPP.Xi), _ppc, ref _bubTC);

                // ********** At Pstart:
                if (rDPvap > 0)
                {
                    // Only a positive rDPvap raises the start pressure; zero or negative takes the
                    // else branch.
                    tRPP.Pstart = tRPP.Pev + rDPvap;
                    dblHL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_HL, clLibConst.xVoid, Convert.ToSingle(tRPP.Pstart), 0, _ppc, ref _bubTC);
                    dblHV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_HV, clLibConst.xVoid, Convert.ToSingle(tRPP.Pstart), 1, _ppc, ref _bubTC);
                    // This is the quality after an isenthalpic drop to the higher Pstart. For
                    // example, Hi 250, HL 210 and HV 410 give Xstart = 40 / 200 = 0.2. Hi must
                    // already be set at this point, either from the iRecalcAll block or the rXi
                    // branch above or from an earlier call.
                    tRPP.Xstart = (tRPP.Hi - dblHL) / (dblHV - dblHL); // resulting x2 from Ti 
                    // Start temperature is the saturation temperature at Pstart for the quality
                    // Xstart just derived.
                    tRPP.Tstart = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_tsat, clLibConst.xVoid, Convert.ToSingle(tRPP.Pstart), Convert.ToSingle(tRPP.Xstart), _ppc, ref _bubTC); // resulting T2 from x2                
                }
                else
                {
                    // Without a pressure rise the start state is the inlet state at Pev.
                    tRPP.Pstart = tRPP.Pev;
                    tRPP.Tstart = tRPP.Ti;
                    tRPP.Xstart = tRPP.Xi;
                }

                // Po is Pev less rDPsuph and To is dewT plus rDTsuph, e.g. dewT 5 and rDTsuph 7
                // give To 12.
                tRPP.Po = tRPP.Pev - rDPsuph;
                tRPP.To = tRPP.dewT + rDTsuph;
                // Start-state liquid and vapour properties are read at Pstart and Xstart, only on
                // a full recalc.
                if (iRecalcAll == 1)
                {
                    // ********** At Pstart
                    // liquid at Tstart // RE
                    tRPP.stROL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_RoL, clLibConst.xVoid, Convert.ToSingle(tRPP.Pstart), Convert.ToSingle(tRPP.Xstart), _ppc, ref _bubTC);
                    tRPP.stMUL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_MuL, clLibConst.xVoid, Convert.ToSingle(tRPP.Pstart), Convert.ToSingle(tRPP.Xstart), _ppc, ref _bubTC) / 1000;
                    tRPP.stCTL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_cCL, clLibConst.xVoid, Convert.ToSingle(tRPP.Pstart), Convert.ToSingle(tRPP.Xstart), _ppc, ref _bubTC);
                    tRPP.stCPL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_CpL, clLibConst.xVoid, Convert.ToSingle(tRPP.Pstart), Convert.ToSingle(tRPP.Xstart), _ppc, ref _bubTC);
                    tRPP.stTES = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_TeL, clLibConst.xVoid, Convert.ToSingle(tRPP.Pstart), Convert.ToSingle(tRPP.Xstart), _ppc, ref _bubTC);
                    // vap at Tstart //RE
                    tRPP.stROV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_RoV, clLibConst.xVoid, Convert.ToSingle(tRPP.Pstart), Convert.ToSingle(tRPP.Xstart), _ppc, ref _bubTC);
                    tRPP.stMUV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_MuV, clLibConst.xVoid, Convert.ToSingle(tRPP.Pstart), Convert.ToSingle(tRPP.Xstart), _ppc, ref _bubTC) / 1000;
                    tRPP.stCTV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_cCV, clLibConst.xVoid, Convert.ToSingle(tRPP.Pstart), Convert.ToSingle(tRPP.Xstart), _ppc, ref _bubTC);
                    tRPP.stCPV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_CpV, clLibConst.xVoid, Convert.ToSingle(tRPP.Pstart), Convert.ToSingle(tRPP.Xstart), _ppc, ref _bubTC);
                }
                // ********* At PSupHeat of evaporator:
                tRPP.shROV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_RoV, Convert.ToSingle(tRPP.To), Convert.ToSingle(tRPP.Pev), 1, _ppc, ref _bubTC); // sh at To
                // Superheated vapour at To and Pev is read on every call, whatever iRecalcAll is.
                tRPP.shMUV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_MuV, Convert.ToSingle(tRPP.To), Convert.ToSingle(tRPP.Pev), 1, _ppc, ref _bubTC) / 1000;
                tRPP.shCTV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_cCV, Convert.ToSingle(tRPP.To), Convert.ToSingle(tRPP.Pev), 1, _ppc, ref _bubTC);
                tRPP.shCPV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_CpV, Convert.ToSingle(tRPP.To), Convert.ToSingle(tRPP.Pev), 1, _ppc, ref _bubTC);
                tRPP.shH = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_HV, Convert.ToSingle(tRPP.To), Convert.ToSingle(tRPP.Pev), 1, _ppc, ref _bubTC);

                if (iRecalcAll == 1)
                {
                    // A positive rDPsuph re-reads vapour at To and the lower Po; otherwise the
                    // values at Pev are copied, even when a negative rDPsuph puts Po above Pev.
                    if (rDPsuph > 0)
                    {
                        // ********* Overh vap at Po:
                        tRPP.shuROV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_RoV, Convert.ToSingle(tRPP.To), Convert.ToSingle(tRPP.Po), 1, _ppc, ref _bubTC);
                        tRPP.shuMUV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_MuV, Convert.ToSingle(tRPP.To), Convert.ToSingle(tRPP.Po), 1, _ppc, ref _bubTC) / 1000;
                        tRPP.shuCTV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_cCV, Convert.ToSingle(tRPP.To), Convert.ToSingle(tRPP.Po), 1, _ppc, ref _bubTC);
                        tRPP.shuCPV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_CpV, Convert.ToSingle(tRPP.To), Convert.ToSingle(tRPP.Po), 1, _ppc, ref _bubTC);
                        tRPP.shuH = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_HV, Convert.ToSingle(tRPP.To), Convert.ToSingle(tRPP.Po), 1, _ppc, ref _bubTC);
                    }
                    else
                    {
                        // Copies of the Pev values, so the shu fields are filled in either branch.
                        tRPP.shuROV = tRPP.shROV; tRPP.shuMUV = tRPP.shMUV; tRPP.shuCTV = tRPP.shCTV;
                        tRPP.shuCPV = tRPP.shCPV; tRPP.shuH = tRPP.shH;
                    }
                }
                // fix glide at  Ti
                if (tRPP.Glide > 0)
                {
                    // Glide is rewritten only when it is positive, as dewT minus bubT, e.g. 5 - 1
                    // = 4; a zero glide stays zero.
                    tRPP.Glide = tRPP.dewT - tRPP.bubT;
                }
            }
            catch (Exception ex)
            {
                // Fields written before the exception stay in tRPP; lngErr and sErrMsg carry the
                // failure.
                cExceptions.ManageError(_rtn, ex, ref lngErr, ref sErrMsg);
            }
        }

        /// <summary>
        /// Reads liquid properties at temperature flPPIN, quality 0 and no pressure, for side
        /// shSide, into six slots: p_RoL, p_CpL, p_cCL, p_MuL, a derived ratio, and p_FreezeP.
        /// </summary>
        public void CalcSPh(float flCode, float flPPIN, ref double[] dblPPOUT, short shSide, ref long lngErr, ref string sErrMsg)
        {
            string _rtn = System.Reflection.MethodBase.GetCurrentMethod().Name; string _bubTC = "";
            // Reset before the try, so a successful call always reports 0.
            lngErr = 0;

            try
            { // *** when calc me I need these psys ***
                // Array.Resize keeps existing elements up to six and creates a new array when
                // dblPPOUT is null; the parameter is by ref so the caller sees that array.
                Array.Resize<double>(ref dblPPOUT, 6);
                dblPPOUT[0] = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_RoL, flPPIN, clLibConst.xVoid, 0, shSide, ref _bubTC);
                dblPPOUT[1] = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_CpL, flPPIN, clLibConst.xVoid, 0, shSide, ref _bubTC);
                dblPPOUT[2] = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_cCL, flPPIN, clLibConst.xVoid, 0, shSide, ref _bubTC);
                dblPPOUT[3] = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_MuL, flPPIN, clLibConst.xVoid, 0, shSide, ref _bubTC);
                // Slot 3 over slot 0 times 1000, e.g. 0.9 / 900 * 1000 = 1.0; a zero in slot 0
                // yields Infinity or NaN rather than an exception.
                dblPPOUT[4] = dblPPOUT[3] / dblPPOUT[0] * 1000;
                dblPPOUT[5] = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_FreezeP, flPPIN, clLibConst.xVoid, 0, shSide, ref _bubTC);
            }
            catch (Exception ex)
            {
                // Slots filled before the exception keep their values; later ones are left as they
                // were.
                cExceptions.ManageError(_rtn, ex, ref lngErr, ref sErrMsg);
            }

        }

        // ****** Public section ******
        public void SetWorkingFolderPPLIB(string sPath, ref long lngErr, ref string sErrMsg, string sDrive = "")
        {
            // _rtn names the method for ManageError.
            string _rtn = System.Reflection.MethodBase.GetCurrentMethod().Name;
            try
            {
                lngErr = 0;
                // A non-empty sDrive is passed to SetPhysPropWorkingFolder before sPath, so sPath
                // is the last value passed.
                if (!String.IsNullOrEmpty(sDrive))
                {
                    oPPCSet.SetPhysPropWorkingFolder(sDrive);
                }
                oPPCSet.SetPhysPropWorkingFolder(sPath);
            }
            catch (Exception ex)
            {
                cExceptions.ManageError(_rtn, ex, ref lngErr, ref sErrMsg);
            }


        }

        // ****** Public section ******
        public void SetFluidPPLib(int iCode, float flConc, short shSide, ref long lngErr, ref string sErrMsg)
        {
            string _rtn = System.Reflection.MethodBase.GetCurrentMethod().Name;

            try
            {
                lngErr = 0;
                // The setter takes the side first, then iCode and flConc, unlike this method's own
                // order.
                oPPCSet.SetPhysPropFluid(shSide, iCode, flConc);
            }
            catch (Exception ex)
            {
                cExceptions.ManageError(_rtn, ex, ref lngErr, ref sErrMsg);
            }


        }

        // ****** Public section ******
        public double GetOnePP(string strPP, double dblT, double dblP, double dblX, short shSide, ref long lngErr, ref string sErrMsg)
        {
            // Inputs are copied to float because the calculator is called with float arguments;
            // doubles beyond float range become infinity.
            double dblRetVal = clLibConst.xVoid; float flP = 0; float flT = 0; float flX = 0;
            string _rtn = System.Reflection.MethodBase.GetCurrentMethod().Name; string _bubTC = "";

            try
            {
                flP = Convert.ToSingle(dblP); flT = Convert.ToSingle(dblT); flX = Convert.ToSingle(dblX);
                // Keys match exactly, case included; an unknown key leaves dblRetVal at xVoid, and
                // lngErr and sErrMsg are not written.
                switch (strPP)
                {
                    case "DenL": dblRetVal = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_RoL, flT, flP, flX, shSide, ref _bubTC); break;
                    case "DenV": dblRetVal = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_RoV, flT, flP, flX, shSide, ref _bubTC); break;
                    case "ViscL": dblRetVal = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_MuL, flT, flP, flX, shSide, ref _bubTC); break;
                    case "ViscV": dblRetVal = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_MuV, flT, flP, flX, shSide, ref _bubTC); break;
                    case "HL": dblRetVal = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_HL, flT, flP, flX, shSide, ref _bubTC); break;
                    case "HV": dblRetVal = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_HV, flT, flP, flX, shSide, ref _bubTC); break;
                    case "Psat": dblRetVal = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_pdew, flT, flP, flX, shSide, ref _bubTC); break;
                    case "Tsat": dblRetVal = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_tsat, flT, flP, flX, shSide, ref _bubTC); break;
                    case "Tcrt": dblRetVal = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_tCrit, flT, flP, flX, shSide, ref _bubTC); break;
                    case "FP": dblRetVal = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_FreezeP, flT, flP, flX, shSide, ref _bubTC); break;
                }
                // Ten keys are handled; viscosities are returned without the division by 1000 used
                // in the cycle methods.
                return dblRetVal;
            }
            catch (Exception ex)
            {
                cExceptions.ManageError(_rtn, ex, ref lngErr, ref sErrMsg);
                // After a failure the caller gets xVoid together with the error set by
                // ManageError.
                return dblRetVal;
            }


        }

        // ****** Public section ******
        public void CalcTPh_C(double rTdew, double rDTsuph, double rDTsubc, double rPmax, double rDPvap, double rDPsuph, double rDPsubc, cFluidPP tRPP, ref long lngErr, ref string sErrMsg)
        {
            // Fills tRPP for the condenser on side 1: Pi from rTdew, TdewMax capped at the
            // critical temperature, an early stop with code 500000 when dewT exceeds it, then the
            // superheated inlet enthalpy Hi, subcooled liquid at bubT - rDTsubc, and saturated and
            // subcooled properties, all at Pi.
            double dblTsuph = clLibConst.xVoid, dblTsubc = clLibConst.xVoid;
            // kSide fixes side 1 for every query here, where CalcTPh_E uses side 2.
            short kSide = 1; string _rtn = System.Reflection.MethodBase.GetCurrentMethod().Name; string _bubTC = "";

            try
            {
                lngErr = 0;
                // practical limit 
                tRPP.TdewMax = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_tsat, clLibConst.xVoid, Convert.ToSingle(rPmax), 1, kSide, ref _bubTC);
                // Set before Pi because Pi is derived from dewT.
                tRPP.dewT = rTdew;
                tRPP.Pi = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_pdew, Convert.ToSingle(tRPP.dewT), clLibConst.xVoid, 1, kSide, ref _bubTC); //REM: PP_Tsat not correct for mixtures! use PP_dewT
                // Glide, freezing point and critical data are read at Pi with no temperature or
                // quality.
                tRPP.Glide = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_glide, clLibConst.xVoid, Convert.ToSingle(tRPP.Pi), clLibConst.xVoid, kSide, ref _bubTC);
                tRPP.Freeze = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_FreezeP, clLibConst.xVoid, Convert.ToSingle(tRPP.Pi), clLibConst.xVoid, kSide, ref _bubTC);
                tRPP.Pcrt = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_pCrit, clLibConst.xVoid, Convert.ToSingle(tRPP.Pi), clLibConst.xVoid, kSide, ref _bubTC);
                tRPP.Tcrt = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_tCrit, clLibConst.xVoid, Convert.ToSingle(tRPP.Pi), clLibConst.xVoid, kSide, ref _bubTC);
                tRPP.MW = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_MW, clLibConst.xVoid, Convert.ToSingle(tRPP.Pi), clLibConst.xVoid, kSide, ref _bubTC);
                // TdewMax from rPmax is capped at Tcrt, e.g. 101.5 against Tcrt 96.0 becomes 96.0.
                if (tRPP.TdewMax > tRPP.Tcrt)
                {
                    tRPP.TdewMax = tRPP.Tcrt;
                }
                // Same 4-decimal rounding as the evaporator check; on this early return tRPP keeps
                // TdewMax, Pi, Glide and the critical data set above.
                if (Math.Round(tRPP.dewT - tRPP.Tcrt, 4) > 0)
                {
                    lngErr = 500000;
                    sErrMsg = cExceptions.FormatMessage("", "W5830", tRPP.dewT.ToString("0.00"), tRPP.Tcrt.ToString("0.00"), 1);
                    return;
                }
                // Po and PVM both equal Pi, so every read labelled PVM below is at Pi.
                tRPP.Po = tRPP.Pi;
                tRPP.PVM = tRPP.Pi;

                // desup at Ti + dewH, bubH (a 2 fasi)
                // - dewH: at Ti add superheating
                dblTsuph = rTdew + rDTsuph;
                // Hi is the vapour enthalpy at rTdew plus rDTsuph at Pi; the floor applied below
                // can replace it.
                tRPP.Hi = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_HV, Convert.ToSingle(dblTsuph), Convert.ToSingle(tRPP.Pi), 1, kSide, ref _bubTC);
                // - HL: subcool at Ti condensing T 
                tRPP.bubT = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_tsat, clLibConst.xVoid, Convert.ToSingle(tRPP.Pi), 0, kSide, ref _bubTC);
                // Subcooling counts down from bubT, not dewT, e.g. bubT 40 and rDTsubc 5 give 35.
                dblTsubc = tRPP.bubT - rDTsubc;
                tRPP.scH = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_HL, Convert.ToSingle(dblTsubc), Convert.ToSingle(tRPP.Pi), 0, kSide, ref _bubTC);

                // ********** At Pi
                tRPP.dewH = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_HV, clLibConst.xVoid, Convert.ToSingle(tRPP.Pi), 1, kSide, ref _bubTC);
                tRPP.bubH = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_HL, clLibConst.xVoid, Convert.ToSingle(tRPP.Pi), 0, kSide, ref _bubTC);
                tRPP.LH = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_Liquid_Latent_Heat, Convert.ToSingle(tRPP.bubT), clLibConst.xVoid, clLibConst.xVoid, kSide, ref _bubTC); // R404 get lining to exit
                // A negative latent-heat result falls back to dewH minus bubH at Pi, e.g. 420 -
                // 250 = 170; this is why dewH and bubH are read first.
                if (tRPP.LH < 0)
                {
                    tRPP.LH = tRPP.dewH - tRPP.bubH;
                }
                if (tRPP.Hi < tRPP.dewH)
                {
                    // An Hi below dewH becomes 1.2 times dewH, e.g. 400 gives 480, which puts Hi
                    // above dewH whenever dewH is positive.
                    tRPP.Hi = tRPP.dewH * 1.2;
                }
                // *** Sh out comp ***
                tRPP.shROV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_RoV, Convert.ToSingle(dblTsuph), Convert.ToSingle(tRPP.Pi), 1, kSide, ref _bubTC);
                // Superheated vapour properties at dblTsuph and Pi.
                tRPP.shMUV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_MuV, Convert.ToSingle(dblTsuph), Convert.ToSingle(tRPP.Pi), 1, kSide, ref _bubTC) / 1000;
                tRPP.shCPV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_CpV, Convert.ToSingle(dblTsuph), Convert.ToSingle(tRPP.Pi), 1, kSide, ref _bubTC);
                tRPP.shCTV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_cCV, Convert.ToSingle(dblTsuph), Convert.ToSingle(tRPP.Pi), 1, kSide, ref _bubTC);


                // ********** At PVM
                tRPP.dewROV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_RoV, clLibConst.xVoid, Convert.ToSingle(tRPP.PVM), 1, kSide, ref _bubTC);
                // Saturated vapour and then saturated liquid properties at PVM.
                tRPP.dewMUV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_MuV, clLibConst.xVoid, Convert.ToSingle(tRPP.PVM), 1, kSide, ref _bubTC) / 1000;
                tRPP.dewCPV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_CpV, clLibConst.xVoid, Convert.ToSingle(tRPP.PVM), 1, kSide, ref _bubTC);
                tRPP.dewCTV = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_cCV, clLibConst.xVoid, Convert.ToSingle(tRPP.PVM), 1, kSide, ref _bubTC);
                tRPP.bubROL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_RoL, clLibConst.xVoid, Convert.ToSingle(tRPP.PVM), 0, kSide, ref _bubTC);
                tRPP.bubMUL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_MuL, clLibConst.xVoid, Convert.ToSingle(tRPP.PVM), 0, kSide, ref _bubTC) / 1000;
                tRPP.bubCTL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_cCL, clLibConst.xVoid, Convert.ToSingle(tRPP.PVM), 0, kSide, ref _bubTC);
                tRPP.bubCPL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_CpL, clLibConst.xVoid, Convert.ToSingle(tRPP.PVM), 0, kSide, ref _bubTC);
                tRPP.bubTES = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_TeL, clLibConst.xVoid, Convert.ToSingle(tRPP.PVM), 0, kSide, ref _bubTC);

                tRPP.scROL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_RoL, Convert.ToSingle(dblTsubc), Convert.ToSingle(tRPP.PVM), 0, kSide, ref _bubTC);
                // Subcooled liquid properties at dblTsubc and PVM.
                tRPP.scMUL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_MuL, Convert.ToSingle(dblTsubc), Convert.ToSingle(tRPP.PVM), 0, kSide, ref _bubTC) / 1000;
                tRPP.scCTL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_cCL, Convert.ToSingle(dblTsubc), Convert.ToSingle(tRPP.PVM), 0, kSide, ref _bubTC);
                tRPP.scCPL = oPPCalc.GetPhysProp(CPhysPropCalculator.ppProperty.p_CpL, Convert.ToSingle(dblTsubc), Convert.ToSingle(tRPP.PVM), 0, kSide, ref _bubTC);

                // fix glide
                if (tRPP.Glide > 0)
                {
                    // Glide is recomputed from dewT and bubT only when the library gave a positive
                    // value, e.g. 45 - 40 = 5.
                    tRPP.Glide = tRPP.dewT - tRPP.bubT;
                }


            }
            catch (Exception ex)
            {
                // Fields written before the exception stay in tRPP.
                cExceptions.ManageError(_rtn, ex, ref lngErr, ref sErrMsg);
            }

        }
    }
}
