/*
 * Formats digits typed into a TextMeshPro field into the shape (ddd) ddd-dddd. The current text
 * length decides where a keystroke goes: it is appended, and the parenthesis, space and dash are
 * added around it where they belong. The caret then moves to the new end. Non-digits are rejected,
 * and each attempt is logged.
 */
using UnityEngine;

namespace TMPro
{
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            // Any non-digit returns the null character before the text or caret change.
            if (ch < '0' || ch > '9') return (char)0;

            int oldCount = text.Length;
            // Each case from 0 up to the old length runs, but only the case equal to that length
            // changes the text. Every case sets pos, so the last one run decides its final value.
            for (int i = 0; i < oldCount + 1; i++)
            {
                switch (i)
                {
                    // When the field is empty, the first digit also opens the parenthesis: ""
                    // becomes "(5" with pos 2.
                    case 0:
                        if (i == oldCount)
                            text = "(" + ch;
                        pos = 2;
                        break;
                    case 1:
                        if (i == oldCount)
                            text += ch;
                        pos = 2;
                        break;
                    case 2:
                        if (i == oldCount)
                            text += ch;
                        pos = 3;
                        break;
                    // The third area digit also closes the group: "(55" becomes "(555) " and pos
                    // moves past the space to 6.
                    case 3:
                        if (i == oldCount)
                            text += ch + ") ";
                        pos = 6;
                        break;
                    // Lengths 4 and 5 repair a partly deleted separator: "(555" gets ") " and
                    // "(555)" gets " " before the digit, and both reach length 7.
                    case 4:
                        if (i == oldCount)
                            text += ") " + ch;
                        pos = 7;
                        break;
                    case 5:
                        if (i == oldCount)
                            text += " " + ch;
                        pos = 7;
                        break;
                    case 6:
                        if (i == oldCount)
                            text += ch;
                        pos = 7;
                        break;
                    case 7:
                        if (i == oldCount)
                            text += ch;
                        pos = 8;
                        break;
                    // The third exchange digit adds the dash: "(555) 55" becomes "(555) 555-" with
                    // pos 10. At length 9 the dash goes in front of the digit instead.
                    case 8:
                        if (i == oldCount)
                            text += ch + "-";
                        pos = 10;
                        break;
                    case 9:
                        if (i == oldCount)
                            text += "-" + ch;
                        pos = 11;
                        break;
                    case 10:
                        if (i == oldCount)
                            text += ch;
                        pos = 11;
                        break;
                    case 11:
                        if (i == oldCount)
                            text += ch;
                        pos = 12;
                        break;
                    case 12:
                        if (i == oldCount)
                            text += ch;
                        pos = 13;
                        break;
                    // The tenth digit gives "(555) 555-5555" with pos 14. Longer text matches no
                    // case and is not changed.
                    case 13:
                        if (i == oldCount)
                            text += ch;
                        pos = 14;
                        break;
                }
            }

            return ch;
        }
    }
}
