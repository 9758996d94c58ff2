using Class;

namespace PelneMex
{
    class Define
    {
        // The one CGlobalVariable of the program
        public static CGlobalVariable GV = new CGlobalVariable();
    }
}
