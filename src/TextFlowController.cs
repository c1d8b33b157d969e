/*
 * Helps lay out text that contains [RRGGBB] color tags. HasColorText and GetCopyColorText
 * recognise and copy an 8-character tag so callers can treat it as one unit. ChangeTextWithLine
 * rebuilds a string with line breaks inserted roughly every readMaxLength visible characters, and
 * tag characters do not count toward a line's length.
 */
using UnityEngine;

public class TextFlowController
{
    /// <summary>
    /// A tag is '[', six hex digits and ']', which makes 8 characters.
    /// </summary>
    private const int gapColorTextLength = 8; //Equels to [xxxxxx] => Lenght is 8
    /// <summary>
    /// This is 7, not 8, because the caller's loop supplies the eighth step with its own increment.
    /// </summary>
    public readonly int gapColorFlowTextLength = 7; //for loop (xxxx;xxxx<some value;xxxx)
 
    /// <summary>
    /// Returns how far curLength overshoots the limit, or 0 if it does not: 23 against 20 gives 3.
    /// </summary>
    int PlusLength(int curLength, int gapLength)
    {
        if (curLength > gapLength)
        {
            return curLength - gapLength;
        }

        return 0;
    }

    #region Check Color 
    /// <summary>
    /// Check Color format [%d]
    /// </summary>
    public bool HasColorText(char aWard, string originalText, int flowcount)
    {
        // Requires '[' at flowcount, then six hex digits, then ']'. Running off the end returns
        // false, and only uppercase A–F count, so "[ff0000]" is not a tag.
        if (aWard.Equals('['))
        {
            ++flowcount;

            for (int i = 0; i < 6; i++)
            {
                if (originalText.Length <= flowcount)
                {
                    return false;
                }
                char colorTextElement = originalText[flowcount++];
                if (!IsColorAWard(colorTextElement))
                {
                    return false;
                }
            }
            if (originalText.Length <= flowcount)
            {
                return false;
            }

            char chr = originalText[flowcount];
            if (chr.Equals(']'))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Check Color Format 0~9 A~F
    /// </summary>
    bool IsColorAWard(char chr)
    {
        string chrString = chr.ToString();

        int value = 0;
        // For a single character, TryParse succeeds only on '0' to '9'.
        bool isTryParse = int.TryParse(chrString, out value);

        if (isTryParse && value >= 0 && value <= 9)
        {
            return true;
        }
        else if (chr == 'A' || chr == 'B' || chr == 'C' || chr == 'D' || chr == 'E' || chr == 'F')
        {
            return true;
        }

        return false;
    }
    #endregion

    bool IsFindEmptyBlank(int curLength, int maxeadlength)
    {
        //Line of stand... 
        if ((curLength - maxeadlength) > 5)
        {
            return true;
        }        

        return false;
    }

    /// <summary>
    /// Returns true only once the limit is reached and the character is a space, newline or comma.
    /// </summary>
    bool IsInsertNextLine(char aWard, int curLength, int maxLength)
    {
        if (curLength >= maxLength)
        {
            if (aWard.Equals(' ') | aWard.Equals('\n') | aWard.Equals(','))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Copies 8 characters with no bounds check, so callers first confirm the tag with
    /// HasColorText.
    /// </summary>
    public string GetCopyColorText(string origianlText, int flowCount)
    {
        string copyColorText = string.Empty;
        for (int i = 0; i < gapColorTextLength; i++)
        {
            copyColorText += origianlText[flowCount++];
        }

        return copyColorText;
    }

    public string ChangeTextWithLine(string originalText, int readMaxLength, bool IsIgnoreblank = false)
    {
        int curLength = 0;
        // Counts tag characters so that readLength measures only visible text.
        int coloraCount = 0;
        int nextLineLength = 0;

        int nextLineAddess = readMaxLength;
        int maxLength = readMaxLength;

        string cahngeString = string.Empty;
        string copyColorText = string.Empty;

        for (int flow = 0; flow < originalText.Length; flow++)
        {
            char aWord = originalText[flow];

            if (HasColorText(aWord, originalText, flow))
            {

                coloraCount += gapColorTextLength;
                cahngeString += GetCopyColorText(originalText, flow);

                // Advances past 7 more characters; the for-loop increment skips the eighth.
                flow += gapColorFlowTextLength;
            }
            else
            {
                cahngeString += aWord;
            }
            
            if (!IsIgnoreblank)
            {
                int readLength = cahngeString.Length - coloraCount;
                // When the text runs more than 5 characters past the break point with no break,
                // flow walks back through cahngeString to the nearest space or comma. The string
                // is cut there and given a newline, and the next line's limit is extended.
                if ((readLength - nextLineAddess) > 5)
                {
                    int rewindStartFlow = flow;
                    bool isRewound = false;
                    while (flow > 0)
                    {
                        char rewindChar = cahngeString[--flow];
                        if (rewindChar.Equals(' ') | rewindChar.Equals(','))
                        {
                            cahngeString = cahngeString.Remove(flow);
                            cahngeString += '\n';
                            --flow;
                            nextLineAddess += maxLength;
                            isRewound = true;

                            break;
                        }
                    }
                    // If no space or comma was found, flow is restored so the scan continues
                    // without a break.
                    if (!isRewound)
                    {
                        flow = rewindStartFlow;
                    }
                }
                // Example: with readMaxLength 20, a space at readLength 22 gives an overshoot of
                // 2, so the next break point is 20 + 20 + 2 = 42.
                if (IsInsertNextLine(aWord, readLength, nextLineAddess))
                {
                    nextLineLength = PlusLength(readLength, nextLineAddess);

                    if (!aWord.Equals('\n'))
                    {
                        cahngeString += '\n';
                    }

                    nextLineAddess = nextLineAddess + maxLength + nextLineLength;
                }
            }
            else
            {
                int readLength = cahngeString.Length - coloraCount;
                if (IsInsertNextLine(aWord, readLength, nextLineAddess))
                {
                    nextLineLength = PlusLength(readLength, nextLineAddess);

                    if (!aWord.Equals('\n'))
                    {
                        cahngeString += '\n';
                    }

                    nextLineAddess = nextLineAddess + maxLength + nextLineLength;
                }
                else if (readLength >= nextLineAddess)
                {
                    nextLineLength = PlusLength(readLength, nextLineAddess);

                    cahngeString += '\n';

                    nextLineAddess = nextLineAddess + maxLength + nextLineLength;
                }  
            }
        }

        return cahngeString;
    }
}
