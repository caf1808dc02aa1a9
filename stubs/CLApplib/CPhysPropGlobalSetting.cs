// Stand-in for the outside physical-property library CLApplib (not shipped): working folder and fluid selection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace CLApplib
{
    public class CPhysPropGlobalSetting
    {
        static string sWorkingFolder = "";
        // side => the fluid's numbers from fluids.csv (MW onwards) and its concentration
        internal static readonly Dictionary<short, (double[] adData, float flConc)> dicFluids = new Dictionary<short, (double[], float)>();

        public void SetPhysPropWorkingFolder(string sFolder)
        {
            string sPath = Path.Combine(sWorkingFolder, sFolder);
            if (!Directory.Exists(sPath))
            {
                throw new DirectoryNotFoundException("working folder not found: " + sPath);
            }
            sWorkingFolder = sPath;
        }

        public void SetPhysPropFluid(short shSide, int iCode, float flConc)
        {
            string[] asRow = File.ReadLines(Path.Combine(sWorkingFolder, "fluids.csv")).Skip(1)
                .Select(sLine => sLine.Split(','))
                .FirstOrDefault(asCol => asCol[0] == iCode.ToString(CultureInfo.InvariantCulture))
                ?? throw new ArgumentException("unknown fluid code " + iCode);
            dicFluids[shSide] = (asRow.Skip(2).Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray(), flConc);
        }
    }
}
