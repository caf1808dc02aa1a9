// Stand-in for the outside physical-property library CLApplib (not shipped): properties from short
// correlations on the numbers of fluids.csv. Units: °C, bar, kJ/kg, kJ/kg K, kg/m3, mPa s, W/m K, N/m.
using System;

namespace CLApplib
{
    public class CPhysPropCalculator
    {
        public enum ppProperty
        {
            p_pdew, p_glide, p_tsat, p_HV, p_HL, p_RoV, p_RoL, p_MuV, p_MuL, p_CpV, p_CpL, p_cCV, p_cCL,
            p_TeL, p_FreezeP, p_pCrit, p_tCrit, p_MW, p_Liquid_Latent_Heat
        }

        public double GetPhysProp(ppProperty eProp, float flT, float flP, float flX, short shSide, ref string sInfo)
        {
            if (!CPhysPropGlobalSetting.dicFluids.TryGetValue(shSide, out var oFluid))
            {
                throw new InvalidOperationException("no fluid set for side " + shSide);
            }
            double[] ad = oFluid.adData;
            double dblMW = ad[0], dblTc = ad[1], dblPc = ad[2], dblW = ad[3], dblGlide = ad[4], dblCpL = ad[5], dblCpV = ad[6];
            double dblTcK = dblTc + 273.15;
            double dblA = 7.0 / 3.0 * Math.Log(10) * (1 + dblW);
            // T below absolute zero means "not given": the saturation temperature at P and X is taken.
            double dblT = flT < -273.15 ? dblTcK / (1 - Math.Log(flP / dblPc) / dblA) - 273.15 - dblGlide * (1 - flX) : flT;
            double dblTK = dblT + 273.15;
            double dblHL = 200 + dblCpL * dblT;
            double dblHV = 200 + 8.314 / dblMW * dblA * dblTcK + dblCpV * dblT;
            double dblLiq = Math.Cbrt((dblTc - dblT) / dblTc);
            double dblVap = Math.Sqrt(dblTK / 273.15);

            switch (eProp)
            {
                case ppProperty.p_tsat: return dblT;
                case ppProperty.p_pdew: return dblPc * Math.Exp(dblA * (1 - dblTcK / (flT + dblGlide * (1 - flX) + 273.15)));
                case ppProperty.p_glide: return dblGlide;
                case ppProperty.p_pCrit: return dblPc;
                case ppProperty.p_tCrit: return dblTc;
                case ppProperty.p_MW: return dblMW;
                case ppProperty.p_FreezeP: return ad[13] - ad[14] * oFluid.flConc;
                case ppProperty.p_HL: return dblHL;
                case ppProperty.p_HV: return dblHV;
                case ppProperty.p_Liquid_Latent_Heat: return dblHV - dblHL;
                case ppProperty.p_CpL: return dblCpL;
                case ppProperty.p_CpV: return dblCpV;
                case ppProperty.p_RoV: return 100 * flP * dblMW / (8.314 * dblTK);
                case ppProperty.p_RoL: return ad[7] * dblLiq;
                case ppProperty.p_cCL: return ad[10] * dblLiq;
                case ppProperty.p_TeL: return ad[12] * Math.Pow((dblTc - dblT) / dblTc, 1.26);
                case ppProperty.p_MuL: return ad[8] * Math.Exp(-dblT / 50);
                case ppProperty.p_MuV: return ad[9] * dblVap;
                case ppProperty.p_cCV: return ad[11] * dblVap;
                default: throw new ArgumentOutOfRangeException(nameof(eProp));
            }
        }
    }
}
