namespace PelneMex
{
    class Function
    {
        // bit i of the value into element i
        public static void IntToBinArr(int value, bool[] bits)
        {
            for (int iIdx = 0; iIdx < bits.Length; iIdx++)
            {
                bits[iIdx] = ((value >> iIdx) & 1) == 1;
            }
        }
    }
}
