/*
 * Runs cPProp end to end. It chooses the working folder and puts a fluid on each side. Then it
 * fills one cFluidPP for an evaporator and one for a condenser, reads single-phase brine values
 * into an array, and reads one property by name. Every call reports through the shared lngErr and
 * sErrMsg pair, which is printed after it.
 */
using System;
using clDeclare;
using clPhysProp;

long lngErr = 0; string sErrMsg = "";
cPProp oPP = new cPProp();
// the stand-in's fluids.csv lies beside the program
oPP.SetWorkingFolderPPLIB(AppContext.BaseDirectory, ref lngErr, ref sErrMsg);
Console.WriteLine($"SetWorkingFolderPPLIB: lngErr {lngErr} {sErrMsg}");

// evaporator: R407C on side 2, ethylene glycol brine 30 % on side 1
oPP.SetFluidPPLib(2, 0, 2, ref lngErr, ref sErrMsg);
oPP.SetFluidPPLib(11, 30, 1, ref lngErr, ref sErrMsg);
cFluidPP tEvap = new cFluidPP();
// The inputs are a 0 °C dew point, 5 K superheat and liquid at the 40 °C bubble point less 5 K
// subcooling. Xi -1 lets the inlet quality follow from that enthalpy, and 0.2 and 0.1 bar are the
// drops the tests add to Pstart and take from Po.
oPP.CalcTPh_E(0, 5, 40, 5, -1, 0.2, 0.1, tEvap, ref lngErr, ref sErrMsg);
Console.WriteLine($"CalcTPh_E: Pev {tEvap.Pev:0.000} bar, glide {tEvap.Glide:0.00} K, Hi {tEvap.Hi:0.0} kJ/kg, Xi {tEvap.Xi:0.000}, Ti {tEvap.Ti:0.00} °C, Tstart {tEvap.Tstart:0.00} °C, shH {tEvap.shH:0.0} kJ/kg; lngErr {lngErr} {sErrMsg}");
double[] dblBrine = null;
// The arguments are fluid code, temperature, output array and side; the six values come back
// through ref, so null will do.
oPP.CalcSPh(11, -5, ref dblBrine, 1, ref lngErr, ref sErrMsg);
Console.WriteLine($"CalcSPh brine at -5 °C: rho {dblBrine[0]:0.0}, cp {dblBrine[1]:0.00}, k {dblBrine[2]:0.000}, mu {dblBrine[3]:0.000}, ratio {dblBrine[4]:0.000}, freeze {dblBrine[5]:0.0}; lngErr {lngErr} {sErrMsg}");

// condenser: R134a on side 1, water on side 2
oPP.SetFluidPPLib(1, 0, 1, ref lngErr, ref sErrMsg);
oPP.SetFluidPPLib(10, 0, 2, ref lngErr, ref sErrMsg);
cFluidPP tCond = new cFluidPP();
oPP.CalcTPh_C(40, 25, 5, 30, 0, 0, 0, tCond, ref lngErr, ref sErrMsg);
Console.WriteLine($"CalcTPh_C: Pi {tCond.Pi:0.000} bar, TdewMax {tCond.TdewMax:0.00} °C, Hi {tCond.Hi:0.0}, scH {tCond.scH:0.0}, LH {tCond.LH:0.0} kJ/kg; lngErr {lngErr} {sErrMsg}");

double dblDenL = oPP.GetOnePP("DenL", 30, 0, 0, 2, ref lngErr, ref sErrMsg);
Console.WriteLine($"GetOnePP DenL water at 30 °C: {dblDenL:0.0} kg/m3; lngErr {lngErr} {sErrMsg}");
