using System;
using System.IO;
using clDeclare;
using clPhysProp;
using clUtilities;
using Xunit;

// the stand-in keeps the fluid of each side in shared state
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace clPhysProp.Tests
{
    public class cPPropTests
    {
        // fluids.csv rows: MW, Tc, Pc, w, glide, cpL, cpV
        static readonly double[] adR134a = { 102.03, 101.06, 40.59, 0.327, 0, 1.34, 0.90 };
        /// <summary>
        /// R407C carries a 5 K glide, so its bubble point lies 5 K under its dew point; R134a has
        /// none.
        /// </summary>
        static readonly double[] adR407C = { 86.2, 86.03, 46.3, 0.363, 5, 1.41, 0.93 };

        readonly cPProp oPP = new cPProp();
        long lngErr = 0;
        string sErrMsg = "";

        public cPPropTests()
        {
            oPP.SetWorkingFolderPPLIB(AppContext.BaseDirectory, ref lngErr, ref sErrMsg);
        }

        // the stand-in's rules, for expected values
        static double A(double[] ad) => 7.0 / 3.0 * Math.Log(10) * (1 + ad[3]);
        /// <summary>
        /// The glide times (1 - dblX) is added to dblT first, so at dblX = 1 it drops out and this
        /// is the plain dew-point curve.
        /// </summary>
        static double Pdew(double[] ad, double dblT, double dblX) => ad[2] * Math.Exp(A(ad) * (1 - (ad[1] + 273.15) / (dblT + ad[4] * (1 - dblX) + 273.15)));
        static double HL(double[] ad, double dblT) => 200 + ad[5] * dblT;
        static double HV(double[] ad, double dblT) => 200 + 8.314 / ad[0] * A(ad) * (ad[1] + 273.15) + ad[6] * dblT;

        /// <summary>
        /// The fixed arguments are a 0 °C dew point, 5 K superheat (To comes out 5) and 5 K
        /// subcooling below rTCbub.
        /// </summary>
        cFluidPP CalcE(double rTCbub, double rXi, double rDPvap, double rDPsuph, cFluidPP tRPP = null, int iRecalcAll = 1)
        {
            // A fresh object unless a test passes one in to see what a second call keeps.
            tRPP ??= new cFluidPP();
            oPP.CalcTPh_E(0, 5, rTCbub, 5, rXi, rDPvap, rDPsuph, tRPP, ref lngErr, ref sErrMsg, iRecalcAll);
            return tRPP;
        }

        [Fact]
        public void SetWorkingFolderPPLIB_PassesTheDriveThenThePath()
        {
            // BaseDirectory ends with a separator, so without trimming GetFileName would return an
            // empty name.
            string sFolder = Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
            oPP.SetWorkingFolderPPLIB("/", ref lngErr, ref sErrMsg);
            // The last folder name goes in with its parent as the extra argument; SetFluidPPLib
            // then succeeds only if fluids.csv is found in the resulting folder.
            oPP.SetWorkingFolderPPLIB(Path.GetFileName(sFolder), ref lngErr, ref sErrMsg, Path.GetDirectoryName(sFolder));
            oPP.SetFluidPPLib(1, 0, 1, ref lngErr, ref sErrMsg);
            Assert.Equal(0, lngErr);
        }

        [Fact]
        public void SetFluidPPLib_SelectsTheFluidAndConcentrationOfTheSide()
        {
            oPP.SetFluidPPLib(11, 30, 1, ref lngErr, ref sErrMsg);
            oPP.SetFluidPPLib(10, 0, 2, ref lngErr, ref sErrMsg);
            // FP -15 at 30 % on side 1 and Tcrt 373.95 for code 10 on side 2 show that each side
            // keeps its own fluid.
            Assert.Equal(-15, oPP.GetOnePP("FP", 0, 0, 0, 1, ref lngErr, ref sErrMsg), 4);
            Assert.Equal(373.95, oPP.GetOnePP("Tcrt", 0, 0, 0, 2, ref lngErr, ref sErrMsg), 4);
            Assert.Equal(0, lngErr);
        }

        [Fact]
        public void Errors_GiveLngErrAndTheRoutine()
        {
            oPP.SetWorkingFolderPPLIB("no-such-folder", ref lngErr, ref sErrMsg);
            Assert.NotEqual(0, lngErr);
            Assert.StartsWith("SetWorkingFolderPPLIB", sErrMsg);

            oPP.SetFluidPPLib(99, 0, 1, ref lngErr, ref sErrMsg);
            Assert.NotEqual(0, lngErr);
            Assert.StartsWith("SetFluidPPLib", sErrMsg);

            // Reset so that the next NotEqual proves CalcSPh set the error, not the failure left
            // from SetFluidPPLib.
            lngErr = 0;
            double[] dblOut = null;
            // Side 7 has no fluid selected.
            oPP.CalcSPh(10, 20, ref dblOut, 7, ref lngErr, ref sErrMsg);
            Assert.NotEqual(0, lngErr);
            Assert.StartsWith("CalcSPh", sErrMsg);
        }

        [Fact]
        public void CalcTPh_E_FillsTheEvaporatorStates()
        {
            oPP.SetFluidPPLib(2, 0, 2, ref lngErr, ref sErrMsg);
            cFluidPP tRPP = CalcE(40, -1, 0, 0);
            Assert.Equal(0, lngErr);
            Assert.Equal(Pdew(adR407C, 0, 1), tRPP.Pev, 3);
            // The dew point of 0 °C less the 5 K glide.
            Assert.Equal(-5, tRPP.bubT, 3);
            Assert.Equal(5, tRPP.Glide, 3);
            // Because of the glide, LH spans dew vapour at 0 °C and bubble liquid at -5 °C.
            Assert.Equal(HV(adR407C, 0) - HL(adR407C, -5), tRPP.LH, 2);
            // Hi: liquid at rTCbub - rDTsubc, Xi from the lever rule at Pev
            Assert.Equal(HL(adR407C, 35), tRPP.Hi, 2);
            // This is the lever rule: the numerator is HL(35) - HL(-5) = 1.41 × 40 = 56.4 kJ/kg,
            // taken over the latent span.
            Assert.Equal((HL(adR407C, 35) - HL(adR407C, -5)) / (HV(adR407C, 0) - HL(adR407C, -5)), tRPP.Xi, 4);
            // Ti runs linearly from the bubble point of -5 °C at Xi 0 to the dew point of 0 °C at
            // Xi 1.
            Assert.Equal(-5 * (1 - tRPP.Xi), tRPP.Ti, 2);
            Assert.Equal(tRPP.Ti, tRPP.Tstart);
            // To is the dew point of 0 °C plus 5 K superheat.
            Assert.Equal(5, tRPP.To);
            Assert.Equal(HV(adR407C, 5), tRPP.shH, 2);
            // With no suction drop, the suction (shu) values equal the superheated outlet (sh)
            // ones.
            Assert.Equal(tRPP.shROV, tRPP.shuROV);
        }

        [Fact]
        public void CalcTPh_E_GivenXiMixesTheEnthalpies()
        {
            oPP.SetFluidPPLib(2, 0, 2, ref lngErr, ref sErrMsg);
            cFluidPP tRPP = CalcE(40, 0.25, 0, 0);
            // With Xi given as 0.25, Ti = -5 × 0.75 = -3.75 °C, and Hi mixes HV and HL at that one
            // temperature.
            double dblTi = -5 * 0.75;
            Assert.Equal(0.25 * HV(adR407C, dblTi) + 0.75 * HL(adR407C, dblTi), tRPP.Hi, 2);
            Assert.Equal(0.25, tRPP.Xi);
            Assert.Equal(dblTi, tRPP.Ti, 3);
        }

        [Fact]
        public void CalcTPh_E_PressureDropsMoveStartAndOutlet()
        {
            oPP.SetFluidPPLib(2, 0, 2, ref lngErr, ref sErrMsg);
            cFluidPP tRPP = CalcE(40, -1, 0.5, 0.3);
            // Pstart lies rDPvap above Pev.
            Assert.Equal(tRPP.Pev + 0.5, tRPP.Pstart, 5);
            // Tsat at Pstart: the dew point of Pev is 0 °C, so invert Pdew for the new pressure
            double dblTdew = (adR407C[1] + 273.15) / (1 - Math.Log(tRPP.Pstart / adR407C[2]) / A(adR407C)) - 273.15;
            // The same Hi is split again at the dew temperature of Pstart, with the bubble point 5
            // K below it.
            double dblXstart = (tRPP.Hi - HL(adR407C, dblTdew - 5)) / (HV(adR407C, dblTdew) - HL(adR407C, dblTdew - 5));
            Assert.Equal(dblXstart, tRPP.Xstart, 3);
            Assert.Equal(tRPP.Pev - 0.3, tRPP.Po, 5);
            // This is the ideal-gas density at Po and To of 5 °C (278.15 K); the factor 100 turns
            // bar times g/mol over J/mol into kg/m3.
            Assert.Equal(100 * tRPP.Po * adR407C[0] / (8.314 * 278.15), tRPP.shuROV, 3);
        }

        [Fact]
        public void CalcTPh_E_PartialCallKeepsTheFullCallFields()
        {
            oPP.SetFluidPPLib(2, 0, 2, ref lngErr, ref sErrMsg);
            cFluidPP tRPP = CalcE(40, -1, 0, 0);
            double dblHi = tRPP.Hi, dblStROL = tRPP.stROL;
            // R134a replaces R407C on side 2 between the two calls.
            oPP.SetFluidPPLib(1, 0, 2, ref lngErr, ref sErrMsg);
            CalcE(30, -1, 0, 0, tRPP, 0);
            Assert.Equal(0, lngErr);
            // iRecalcAll 0 keeps Hi, stROL and Tc (86.03, R407C's) from the full call, while Pev
            // follows R134a at 0 °C.
            Assert.Equal(dblHi, tRPP.Hi);
            Assert.Equal(dblStROL, tRPP.stROL);
            Assert.Equal(86.03, tRPP.Tc, 3);
            Assert.Equal(Pdew(adR134a, 0, 1), tRPP.Pev, 3);
        }

        [Fact]
        public void W5830_AboveTheCriticalTemperature()
        {
            oPP.SetFluidPPLib(1, 0, 2, ref lngErr, ref sErrMsg);
            // 110 °C lies above R134a's Tc of 101.06 °C; both temperatures appear with two
            // decimals.
            CalcE(110, -1, 0, 0);
            Assert.Equal(500000, lngErr);
            Assert.Contains("110.00", sErrMsg);
            Assert.Contains("101.06", sErrMsg);

            oPP.SetFluidPPLib(1, 0, 1, ref lngErr, ref sErrMsg);
            // The condenser path gives the same code and the full W5830 text.
            oPP.CalcTPh_C(110, 20, 5, 30, 0, 0, 0, new cFluidPP(), ref lngErr, ref sErrMsg);
            Assert.Equal(500000, lngErr);
            Assert.Equal("W5830: saturation temperature 110.00 °C lies above the critical temperature 101.06 °C", sErrMsg);
        }

        [Fact]
        public void CalcTPh_C_FillsTheCondenserStates()
        {
            oPP.SetFluidPPLib(1, 0, 1, ref lngErr, ref sErrMsg);
            cFluidPP tRPP = new cFluidPP();
            // The preset value shows that a successful call sets lngErr back to 0.
            lngErr = 500000; // left from an earlier failed call
            oPP.CalcTPh_C(40, 20, 5, 50, 0, 0, 0, tRPP, ref lngErr, ref sErrMsg);
            Assert.Equal(0, lngErr);
            // Pmax 50 bar lies above the critical pressure: TdewMax is held to Tc
            Assert.Equal(101.06, tRPP.TdewMax, 3);
            // R134a has no glide, so Pi is the dew pressure at 40 °C.
            Assert.Equal(Pdew(adR134a, 40, 1), tRPP.Pi, 3);
            Assert.Equal(tRPP.Pi, tRPP.Po);
            // Hi is at 40 + 20 = 60 °C and scH at 40 - 5 = 35 °C, while LH is taken at 40 °C on
            // both ends.
            Assert.Equal(HV(adR134a, 60), tRPP.Hi, 2);
            Assert.Equal(HL(adR134a, 35), tRPP.scH, 2);
            Assert.Equal(HV(adR134a, 40) - HL(adR134a, 40), tRPP.LH, 2);
        }

        [Fact]
        public void CalcSPh_GivesSixSinglePhaseValues()
        {
            oPP.SetFluidPPLib(11, 30, 1, ref lngErr, ref sErrMsg);
            double[] dblOut = null;
            oPP.CalcSPh(11, -5, ref dblOut, 1, ref lngErr, ref sErrMsg);
            Assert.Equal(0, lngErr);
            // At -5 °C against Tc 373.95, the cube root takes (373.95 + 5) / 373.95.
            double dblLiq = Math.Cbrt(378.95 / 373.95);
            // The order is rho, cp, k, mu, then mu / rho × 1000 and the freeze point; mu is 3.9 ×
            // e^(5/50).
            Assert.Equal(new[] { 1045 * dblLiq, 3.75, 0.46 * dblLiq, 3.9 * Math.Exp(0.1), 3.9 * Math.Exp(0.1) / (1045 * dblLiq) * 1000, -15 },
                dblOut, (a, b) => Math.Abs(a - b) < 1e-4);
        }

        [Fact]
        public void GetOnePP_NamesAProperty()
        {
            oPP.SetFluidPPLib(1, 0, 2, ref lngErr, ref sErrMsg);
            // The arguments are name, T, P, X and side; here 3 bar at 20 °C (293.15 K) gives the
            // ideal-gas vapour density.
            Assert.Equal(100 * 3 * 102.03 / (8.314 * 293.15), oPP.GetOnePP("DenV", 20, 3, 1, 2, ref lngErr, ref sErrMsg), 4);
            Assert.Equal(Pdew(adR134a, 20, 1), oPP.GetOnePP("Psat", 20, 0, 1, 2, ref lngErr, ref sErrMsg), 3);
            Assert.Equal(0, lngErr);
            // The name "Cp" returns xVoid and leaves lngErr at 0.
            Assert.Equal(clLibConst.xVoid, oPP.GetOnePP("Cp", 20, 3, 1, 2, ref lngErr, ref sErrMsg));
            Assert.Equal(0, lngErr);
        }
    }
}
