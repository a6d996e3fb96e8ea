namespace TalleTor.Constants
{
    /// <summary>
    /// Named numbers that the transaction configuration compares type ids with, indexes lists by
    /// and sizes header fields with.
    /// </summary>
    public static class LandevelConstants
    {
        public const int ZERO = 0;
        public const int SIX = 6;
        public const int SEVEN = 7;
        public const int EIGHT = 8;
        public const int NINE = 9;
        public const int TEN = 10;
        public const int TWELVE = 12;
        public const int THIRTEEN = 13;
        public const int FOURTEEN = 14;
        public const int FIFTEEN = 15;
        public const int SIXTEEN = 16;
        public const int SEVENTEEN = 17;
        public const int EIGHTEEN = 18;
        public const int NINETEEN = 19;
        public const int TWENTY = 20;
        public const int TWENTYONE = 21;
        public const int NUM25 = 25;
    }
}
