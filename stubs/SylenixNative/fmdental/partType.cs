// Stands in for the native engine core of the kernel (not in the tree): the native part type.
using System.Runtime.InteropServices;

namespace fmdental
{
    /// <summary>
    /// A part type value (the kernel reads the first ushort). The factories hand out one shared
    /// native value per known type.
    /// </summary>
    public unsafe struct partType
    {
        public ushort mValue;

        const int kCount = 19;
        static partType* sValues;

        static partType* known(int value)
        {
            if (sValues == null)
            {
                partType* values = (partType*)Marshal.AllocHGlobal(kCount * sizeof(partType));
                for (int i = 0; i < kCount; i++)
                    values[i].mValue = (ushort)i;
                sValues = values;
            }
            return sValues + value;
        }

        public static bool isValidValue(int value)
        {
            return value >= 0 && value < kCount;
        }

        public static partType* coping() { return known(0); }
        public static partType* copingFine() { return known(1); }
        public static partType* copingBridge() { return known(2); }
        public static partType* crown() { return known(3); }
        public static partType* crownBridge() { return known(4); }
        public static partType* telescope() { return known(5); }
        public static partType* abutment() { return known(6); }
        public static partType* abutmentCrown() { return known(7); }
        public static partType* abutmentBridge() { return known(8); }
        public static partType* abutmentCrownBridge() { return known(9); }
        public static partType* overpress() { return known(10); }
        public static partType* onlay() { return known(11); }
        public static partType* onlayCrown() { return known(12); }
        public static partType* onlayBridge() { return known(13); }
        public static partType* onlayCrownBridge() { return known(14); }
        public static partType* test() { return known(15); }
        public static partType* bitesplint() { return known(16); }
        public static partType* model() { return known(17); }
        public static partType* modelStump() { return known(18); }
    }
}
