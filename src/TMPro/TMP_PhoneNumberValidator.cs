using System;

namespace TMPro
{
    [Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        /// <summary>
        /// Non-digits are rejected by returning (char)0. Digits are always added to the end of
        /// text, whatever the caret position, and separators are inserted as needed.
        /// </summary>
        public override char Validate(ref string text, ref int pos, char ch)
        {
            UnityEngine.Debug.Log("Trying to validate...");

            // Numbers only.
            if (ch < '0' || ch > '9')
                return (char)0;

            // The loop body acts only when i equals this length. Each earlier iteration just
            // overwrites pos, so the final pos comes from the step for the current length.
            int length = text.Length;

            // Format is (xxx) xxx-xxxx
            // Automatically add '(', ')', ' ', '-' characters to match format.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    // Validate first digit.
                    case 0:
                        // With empty text, typing 1 gives "(1".
                        if (i == length)
                            text += "(" + ch;
                        pos = 2;
                        continue;

                    // Validate second digit.
                    case 1:
                        if (i == length)
                            text += ch;
                        pos = 2;
                        continue;

                    // Validate third digit
                    case 2:
                        if (i == length)
                            text += ch;
                        pos = 3;
                        continue;

                    // Last digit of area code.
                    // Add closing ')' and ' ' to format.
                    case 3:
                        // With "(12", typing 3 gives "(123) " and pos 6.
                        if (i == length)
                            text += ch + ") ";
                        pos = 6;
                        continue;

                    // First digit of area code. 
                    // Add ')' and ' ' to format.
                    case 4:
                        // Case 4 is reached when the text is "(123" without ") ", for example
                        // after deleting. It appends ") 4".
                        if (i == length)
                            text += ") " + ch;
                        pos = 7;
                        continue;

                    // Second digit of area code.
                    case 5:
                        if (i == length)
                            text += " " + ch;
                        pos = 7;
                        continue;

                    // Third digit of area code.
                    case 6:
                        if (i == length)
                            text += ch;
                        pos = 7;
                        continue;

                    // First digit of first part. 
                    case 7:
                        if (i == length)
                            text += ch;
                        pos = 8;
                        continue;

                    // First digit of first part. 
                    // Add '-' to format.
                    case 8:
                        // With "(123) 45", typing 6 gives "(123) 456-".
                        if (i == length)
                            text += ch + "-";
                        pos = 10;
                        continue;

                    // Second digit of first part.
                    // Add '-' to format.
                    case 9:
                        if (i == length)
                            text += "-" + ch;
                        pos = 11;
                        continue;

                    // Last digit of first part.
                    case 10:
                        if (i == length)
                            text += ch;
                        pos = 11;
                        continue;

                    // First digit of second part.
                    case 11:
                        if (i == length)
                            text += ch;
                        pos = 12;
                        continue;

                    // Second digit of second part.
                    case 12:
                        if (i == length)
                            text += ch;
                        pos = 13;
                        continue;

                    // Last digit of second part.
                    case 13:
                        // This completes the 14-character "(123) 456-7890". At 14 or more
                        // characters no case matches, text is unchanged and ch is still returned.
                        if (i == length)
                            text += ch;
                        pos = 14;
                        continue;
                }
            }

            // Return the validated character.
            return ch;
        }

    }
}
