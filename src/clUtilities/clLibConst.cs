namespace clUtilities
{
    public static class clLibConst
    {
        // "Not given / no value": below absolute zero in °C, so never a real temperature, pressure or quality.
        public const float xVoid = -999;
    }
}
