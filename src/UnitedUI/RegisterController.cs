namespace UnitedUI
{
    class RegisterController
    {
        // Two hex digits a value, of the last register or EEPROM read
        public string[] Vals { get; private set; } = new string[0];

        public void SetVals(int count, string data)
        {
            string[] vals = new string[count];
            for (int iIdx = 0; iIdx < count; iIdx++)
            {
                vals[iIdx] = data.Substring(iIdx * 2, 2);
            }
            Vals = vals;
        }
    }
}
