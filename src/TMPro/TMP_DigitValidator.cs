/*
 * TextMeshPro input validator that accepts only the ASCII digits 0 to 9.
 */
using UnityEngine;

namespace TMPro
{
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            // An accepted digit is appended to the end of the text and pos moves forward by one,
            // whatever pos was before; any other character returns the null character.
            if (ch >= '0' && ch <= '9')
            {
                text += ch;
                pos += 1;
                return ch;
            }

            return (char)0;
        }
    }
}
