/*
 * Shapes and reorders text for right-to-left display. GetText copies its options into static
 * fields and splits the input on the string StringDecoder.ab(-155282071) returns. It can rewrap
 * each piece with SeperateString, then passes it to doReOrder. doReOrder reverses the piece's
 * characters and runs each one through convertPart, which uses LetterKeys, LetterForms and
 * setArabicChar to pick a contextual form or swap a digit. It then reorders space-separated parts
 * and, through SubString, runs of characters within each part. The helpers read mNumberFormat,
 * mSetIsLtrText and mWordWrapBias instead of taking parameters, so GetText must set them before
 * any other method here runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace RTLService
{
    /// <summary>
    /// Enable Support for Right to Left Text
    /// برای فعال کردن پشتیبانی نمایش متون فارسی توسط کتابخانه های دات نت
    /// </summary>
    public static partial class RTL
    {
        /// <summary>
        /// Character sets taken from StringDecoder.ab when the type initializes. The Is* predicates
        /// and ProvideNextMode only test membership in them, and a predicate's name need not match
        /// its set; for example, IsSpace reads chainableCharNotLeft.
        /// </summary>
        private static string BussinePrefix = StringDecoder.ab(-155282236);
        private static string EnglChars = StringDecoder.ab(-155282289);
        private static string chainableChar = StringDecoder.ab(-155282256);
        private static string chainableCharNotRight = StringDecoder.ab(-155282008);
        private static string chainableCharNotLeft = StringDecoder.ab(-155281931);
        private static string rightAttachableChar = StringDecoder.ab(-155282301);
        private static string leftAttachableChar = StringDecoder.ab(-155282186);
        private static string directionalBeforeMuliplicativeMinus = StringDecoder.ab(-155281987);
        private static string directionalAfterMuliplicativeMinus = StringDecoder.ab(-155282098);

        /// <summary>
        /// GetText resets this flag for every piece, and doReOrder sets it when a piece is made
        /// only of BussinePrefix and EnglChars characters. While it is true, convertPart skips its
        /// leading-attachment block and SubString emits runs in reverse order.
        /// </summary>
        private static bool mSetIsLtrText = false;
        /// <summary>
        /// convertPart reads this to decide whether digit entries of LetterKeys are swapped between
        /// the two digit blocks.
        /// </summary>
        private static NumberFormat mNumberFormat = NumberFormat.KeepOriginalFormat;
        private static string mText = string.Empty;
        /// <summary>
        /// When positive, GetText rewraps each piece through SeperateString, which divides by this
        /// value; zero or negative skips wrapping entirely.
        /// </summary>
        private static int mWordWrapBias = 0;

        /// <summary>
        /// Stays null until the first convertPart call, which fills it with each ab(LetterKeys[i])
        /// string mapped to i. If two keys gave the same string, Add would throw, the map would
        /// stay null and doReOrder's catch would return an empty piece.
        /// </summary>
        private static Dictionary<string, int> FormIndexMap;

        /// <summary>
        /// Offset between the two digit blocks at the end of LetterKeys and the size of each block.
        /// </summary>
        private const int DigitCount = 10;

        /// <summary>
        /// 69 keys: indices 0 to 48 line up with the 49 rows of LetterForms, 49 to 58 form the
        /// first digit block and 59 to 68 the second.
        /// </summary>
        private static readonly int[] LetterKeys =
        {
            -155281760, -155281751, -155281742, -155281733, -155281852, -155281843, -155281834, -155281825,
            -155281816, -155281807, -155281798, -155281917, -155281908, -155281899, -155281890, -155281881,
            -155281872, -155281863, -155281470, -155281461, -155281452, -155281443, -155281434, -155281425,
            -155281416, -155281535, -155281526, -155281517, -155281508, -155281499, -155281490, -155281481,
            -155281600, -155281591, -155281582, -155281573, -155281564, -155281555, -155281546, -155281537,
            -155281656, -155281647, -155281638, -155281629, -155281620, -155281611, -155281602, -155283257,
            -155283248,
            -155283239, -155283231, -155283223, -155283215, -155283207, -155283327, -155283319, -155283311,
            -155283303, -155283295,
            -155283287, -155283278, -155283269, -155283388, -155283379, -155283370, -155283361, -155283352,
            -155283343, -155283334
        };

        /// <summary>
        /// Each row holds the alone, start, mid and end forms that setArabicChar chooses among; a
        /// row with one entry is used unconditionally. Where the first two and the last two entries
        /// are equal, only two distinct outputs are possible. Rows at indices 28 and 29 are
        /// identical.
        /// </summary>
        private static readonly int[][] LetterForms =
        {
            new[] { -155283453, -155283453, -155283440, -155283440 },
            new[] { -155283427, -155283427, -155283414, -155283414 },
            new[] { -155283401, -155283401, -155283004, -155283004 },
            new[] { -155282991, -155282991, -155282978, -155282978 },
            new[] { -155282965, -155282952, -155283067, -155283054 },
            new[] { -155283041, -155283028, -155283015, -155283130 },
            new[] { -155283117, -155283104, -155283091, -155283078 },
            new[] { -155283193, -155283180, -155283167, -155283154 },
            new[] { -155283141, -155282744, -155282731, -155282718 },
            new[] { -155282705, -155282692, -155282807, -155282794 },
            new[] { -155282781, -155282768, -155282755, -155282870 },
            new[] { -155282857, -155282844, -155282831, -155282818 },
            new[] { -155282933, -155282933, -155282920, -155282920 },
            new[] { -155282907, -155282907, -155282894, -155282894 },
            new[] { -155282881, -155282881, -155282484, -155282484 },
            new[] { -155282471, -155282471, -155282458, -155282458 },
            new[] { -155282445, -155282445, -155282560, -155282560 },
            new[] { -155282547, -155282534, -155282521, -155282508 },
            new[] { -155282623, -155282610, -155282597, -155282584 },
            new[] { -155282571, -155282686, -155282673, -155282660 },
            new[] { -155282647, -155282634, -155280189, -155280176 },
            new[] { -155280163, -155280150, -155280137, -155280252 },
            new[] { -155280239, -155280226, -155280213, -155280200 },
            new[] { -155280315, -155280302, -155280289, -155280276 },
            new[] { -155280263, -155280378, -155280365, -155280352 },
            new[] { -155280339, -155280326, -155279929, -155279916 },
            new[] { -155279903, -155279890, -155279877, -155279992 },
            new[] { -155279979, -155279966, -155279953, -155279940 },
            new[] { -155280055, -155280042, -155280029, -155280016 },
            new[] { -155280055, -155280042, -155280029, -155280016 },
            new[] { -155280003, -155280118, -155280105, -155280092 },
            new[] { -155280079, -155280066, -155279669, -155279656 },
            new[] { -155279643, -155279630, -155279617, -155279732 },
            new[] { -155279719, -155279706, -155279693, -155279808 },
            new[] { -155279795, -155279782, -155279769, -155279756 },
            new[] { -155279871, -155279782, -155279769, -155279858 },
            new[] { -155279845, -155279845, -155279832, -155279832 },
            new[] { -155279819, -155279819, -155279422, -155279422 },
            new[] { -155279409, -155279409, -155279396, -155279396 },
            new[] { -155279383, -155279370, -155279485, -155279472 },
            new[] { -155279459, -155279446, -155279433, -155279548 },
            new[] { -155279535 },
            new[] { -155279522, -155279509, -155279496, -155279611 },
            new[] { -155279598, -155279598, -155279585, -155279585 },
            new[] { -155279572, -155279572, -155279559, -155279559 },
            new[] { -155281210, -155281210, -155281197, -155281184 },
            new[] { -155281171, -155281158, -155281273, -155281260 },
            new[] { -155281247, -155281247, -155281234, -155281234 },
            new[] { -155281221, -155281336, -155281323, -155281310 }
        };

        /// <summary>
        /// Pairs for swapDiacritic: column 0 is replaced by column 1 for right-attachable
        /// characters, and column 1 by column 0 for left-attachable ones.
        /// </summary>
        private static readonly int[][] diacriticForms =
        {
            new[] { -155281712, -155281672 },
            new[] { -155281704, -155281792 },
            new[] { -155281696, -155281784 },
            new[] { -155281688, -155281776 },
            new[] { -155281680, -155281768 }
        };


        /// <summary>
        /// this function will fix Persian or Arabic Text
        /// <para>دسترسی به تابع عمومی که نقش اصلاح متن فارسی و دیگر ظایف را داراست</para>
        /// </summary>
        /// <param name="input">the text that wants to be force into RTL mode</param>
        /// <param name="numberFormat"></param>
        /// <param name="isLtrText"></param>
        /// <param name="wordWrapBias"></param>
        /// <returns></returns>
        public static string GetText(string input, NumberFormat numberFormat = NumberFormat.KeepOriginalFormat, bool isLtrText = false,
                                     int wordWrapBias = 0)
        {
            // These statics carry the options to the helpers, so each call overwrites the previous
            // call's settings.
            mText = input;
            mNumberFormat = numberFormat;
            mSetIsLtrText = isLtrText;
            mWordWrapBias = wordWrapBias;
            var strInput = input;
            // Every occurrence of the separator starts a new piece, so an input ending in it
            // yields a trailing empty piece, which doReOrder turns into an empty string.
            var codeInfo = CreateSynomysSpaceAtCenterOfReOrderReScript(strInput);
            string result = string.Empty;

            for (int t_codeInfo = 0; t_codeInfo < codeInfo.Length; ++t_codeInfo)
            {
                // doReOrder sets the flag for an English piece, so each piece starts again from
                // the caller's value.
                mSetIsLtrText = isLtrText;
                string tempOrderSynomys = codeInfo[t_codeInfo];
                // Only a positive bias reaches SeperateString, so its division by mWordWrapBias
                // never sees zero.
                if (mWordWrapBias > 0)
                {
                    tempOrderSynomys = SeperateString(tempOrderSynomys);
                }
                result += doReOrder(tempOrderSynomys);
                // Puts the same separator back between pieces, so the output holds as many
                // separators as the input.
                if (t_codeInfo < codeInfo.Length - 1)
                {
                    result += StringDecoder.ab(-155282071);
                }
            }
            return result;
        }

        /// <summary>
        /// Replaces the separator string with '\0' and splits on the single '\0' held by the
        /// one-element char array. Any NUL already in the input therefore also splits. For example,
        /// "a", separator, "b" gives {"a", "b"}.
        /// </summary>
        private static string[] CreateSynomysSpaceAtCenterOfReOrderReScript(string str)
        {
            var text1 = str.Replace(StringDecoder.ab(-155282071), '\0'.ToString());
            var text2 = text1;
            var chArray = new char[1];
            return text2.Split(chArray);
        }

        /// <summary>
        /// Shapes one piece and orders its space-separated parts. Any exception in the helpers,
        /// such as a hex parse failure in getDecodedChar, is caught and the piece becomes empty.
        /// </summary>
        private static string doReOrder(string str)
        {
            try
            {
                if (str.Length == 0)
                    return String.Empty;
                // Normalizes this letter before lookup; only the second form can reach the form
                // table.
                str = str.Replace('ی', 'ي');
                var reOrderedSBInfo = String.Empty;
                int t_s = 0;
                // After this reverse, index 0 holds the piece's last character. In setArabicChar,
                // index - 1 is the character that followed in the original text and index + 1 the
                // one that preceded it.
                ArrayList strArray = new ArrayList((str).ToCharArray());
                strArray.Reverse();

                // The index only advances on a non-empty result. When convertPart removes a null
                // slot left by a lam-alef merge, the same index is examined again and now holds
                // the next character.
                while (t_s < strArray.Count)
                {
                    string part = convertPart(ref strArray, t_s);
                    if (part != String.Empty)
                    {
                        reOrderedSBInfo += getDecodedChar(part);
                        t_s++;
                    }
                }

                // The character reverse also reversed the word order; reversing the list of
                // space-split parts restores it while each part stays reversed internally.
                ArrayList subPartsForSB = new ArrayList(reOrderedSBInfo.Split(' '));
                subPartsForSB.Reverse();
                // Whole-part replacements: four ab strings become the character 65010 followed by
                // 65165, and two others become 65010 alone.
                for (int i = 0; i < subPartsForSB.Count; i++)
                {
                    if ((string)subPartsForSB[i] == StringDecoder.ab(-155282062) || (string)subPartsForSB[i] == StringDecoder.ab(-155282175) || (string)subPartsForSB[i] == StringDecoder.ab(-155282160) || (string)subPartsForSB[i] == StringDecoder.ab(-155282145))
                    {
                        subPartsForSB[i] = ((char)65010).ToString() + ((char)65165).ToString();
                    }
                    if ((string)subPartsForSB[i] == StringDecoder.ab(-155282130) || (string)subPartsForSB[i] == StringDecoder.ab(-155282117))
                    {
                        subPartsForSB[i] = ((char)65010).ToString();
                    }
                }


                reOrderedSBInfo = String.Empty;

                // Starts true and, once any character of any part fails, stops checking. A
                // character passes if it is in BussinePrefix or its lowercase is in EnglChars, and
                // empty parts leave the flag unchanged.
                var isEnglish = true;
                foreach (string subPart in subPartsForSB)
                {
                    if (isEnglish)
                    {
                        for (int t_char = 0; t_char < subPart.Length; ++t_char)
                        {
                            isEnglish &=
                                (BussinePrefix.IndexOf(subPart[t_char]) !=
                                 -1)
                                ||
                                ((EnglChars.IndexOf(subPart.ToLower()[t_char])) !=
                                 -1);
                        }
                    }
                }
                // For right-to-left text this second reverse yields the full mirror. For example,
                // "ab cd" becomes "dc ba", assuming none of these letters is in the lookup. An
                // all-English piece keeps "ba dc" here, and SubString later flips each run back to
                // "ab cd".
                if (mSetIsLtrText == false && isEnglish == false)
                {
                    subPartsForSB.Reverse();
                }

                // This flag stays set until GetText starts the next piece. For the rest of this
                // piece it reverses run order in SubString.
                if (isEnglish)
                {
                    mSetIsLtrText = true;
                }
                // Each part's runs are rebuilt by SubString and parts are rejoined with
                // ab(-155281720), which SeperateString also puts after every word.
                for (int k = 0; k < subPartsForSB.Count; k++)
                {
                    string subPart = (string)subPartsForSB[k];
                    reOrderedSBInfo += joinAll(SubString(subPart), string.Empty);
                    if (k != subPartsForSB.Count - 1)
                    {
                        reOrderedSBInfo += StringDecoder.ab(-155281720);
                    }
                }

                return reOrderedSBInfo;
            }
            catch (Exception ex)
            {
                // Any failure inside the piece turns the whole piece into an empty string instead
                // of propagating to GetText.
                return String.Empty;
            }
        }

        /// <summary>
        /// Returns the output text for the character at t_partIndex. It may set the next slot to
        /// null through setArabicChar, or remove a null slot at this index and return empty so that
        /// doReOrder retries the index.
        /// </summary>
        private static string convertPart(ref ArrayList part, int t_partIndex)
        {
            if (part[t_partIndex] == null)
            {
                part.RemoveAt(t_partIndex);
                return string.Empty;
            }

            #region Leading

            // Applies only in right-to-left mode and only to BussinePrefix characters.
            // Right-attachable ones look at index + 1 (the preceding original character);
            // left-attachable ones look at index - 1 (the following one).
            if (IsLeadingAttachable((char)part[t_partIndex]) && mSetIsLtrText == false)
            {
                char token = (char)part[t_partIndex];
                if (IsRightAttachable(token))
                {
                    if (t_partIndex < part.Count - 1 &&
                        (IsWord((char)part[t_partIndex + 1]) ||
                         IsChainableRight((char)part[t_partIndex + 1]) ||
                         IsChainableLeft((char)part[t_partIndex + 1])))
                    {
                        return swapDiacritic(token.ToString(), 0, 1);
                    }
                }
                else if (IsLeftAttachable(token) && t_partIndex > 0 &&
                         (IsWord((char)part[t_partIndex - 1]) ||
                          IsChainableRight((char)part[t_partIndex - 1]) ||
                          IsChainableLeft((char)part[t_partIndex - 1])))
                {
                    return swapDiacritic(token.ToString(), 1, 0);
                }
            }
            #endregion
            // Default result is the character itself when it is neither a key nor a leading
            // diacritic that was swapped.
            var s = part[t_partIndex].ToString();
            if (FormIndexMap == null)
            {
                var map = new Dictionary<string, int>(LetterKeys.Length);
                for (int i = 0; i < LetterKeys.Length; i++)
                {
                    map.Add(StringDecoder.ab(LetterKeys[i]), i);
                }
                FormIndexMap = map;
            }
            int formIndex;
            // Index ranges decide the treatment: below 49 is a letter shaped by context, 49 to 58
            // the first digit block, 59 to 68 the second.
            if (FormIndexMap.TryGetValue(s, out formIndex))
            {
                if (formIndex < LetterForms.Length)
                {
                    var forms = LetterForms[formIndex];
                    s = forms.Length == 1
                            ? StringDecoder.ab(forms[0])
                            : setArabicChar(part, t_partIndex, StringDecoder.ab(forms[0]), StringDecoder.ab(forms[1]),
                                            StringDecoder.ab(forms[2]), StringDecoder.ab(forms[3]));
                }
                else if (formIndex < LetterForms.Length + DigitCount)
                {
                    s = (mNumberFormat == NumberFormat.ArabicFormat)
                            ? StringDecoder.ab(LetterKeys[formIndex + DigitCount])
                            : StringDecoder.ab(LetterKeys[formIndex]);
                }
                else
                {
                    s = (mNumberFormat == NumberFormat.ArabicFormat || mNumberFormat == NumberFormat.KeepOriginalFormat)
                            ? StringDecoder.ab(LetterKeys[formIndex])
                            : StringDecoder.ab(LetterKeys[formIndex - DigitCount]);
                }
            }
            return s;

        }

        /// <summary>
        /// Linear scan of the five pairs; a token that matches nothing in fromColumn comes back
        /// unchanged.
        /// </summary>
        private static string swapDiacritic(string token, int fromColumn, int toColumn)
        {
            foreach (var pair in diacriticForms)
            {
                if (token == StringDecoder.ab(pair[fromColumn]))
                {
                    return StringDecoder.ab(pair[toColumn]);
                }
            }
            return token;
        }

        /// <summary>
        /// Chooses among alone, start, mid and end using the neighbours in the reversed list, and
        /// may merge a lam-alef pair by nulling s[index + 1]. A NUL character gets an empty result.
        /// </summary>
        private static string setArabicChar(ArrayList s, int index, string alone, string start, string mid, string end)
        {
            var ret = string.Empty;

            bool imbemindwell = false;
            bool passedWell = false;
            bool isLamAlef = false;

            char prevChar = '\0';
            char nextChar = '\0';
            char nextSyll = '\0';
            char currChar = (char)s[index];

            if (currChar == '\0')
            {
                return string.Empty;
            }

            // In the reversed list this is the character that followed in the original text; a
            // null or NUL neighbour counts as absent.
            if (index - 1 >= 0 && s[index - 1] != null && (char)s[index - 1] != '\0')
            {
                imbemindwell = true;
                prevChar = (char)s[index - 1];
            }
            if (index + 1 <= s.Count - 1 && s[index + 1] != null && (char)s[index + 1] != '\0')
            {
                passedWell = true;
                nextChar = (char)s[index + 1];
            }
            // Only records whether a second character exists on the preceding side; IsLamAlef uses
            // it to choose between its two results.
            if (index + 2 <= s.Count - 1 && (char)s[index + 1] != '\0' && s[index + 2] != null)
            {
                isLamAlef = true;
                nextSyll = (char)s[index + 2];
            }

            // A merged pair consumes the lam at index + 1; nulling it makes convertPart drop that
            // slot on the next loop pass.
            if (IsLamAlef(imbemindwell, passedWell, isLamAlef, currChar, prevChar, nextChar, nextSyll, out ret))
            {
                s[index + 1] = null;
                return ret;
            }

            // The following character does not join: a space, or in neither chainableCharNotRight
            // nor chainableChar. The result is then alone or end, depending on the preceding side.
            if (imbemindwell)
            {
                if (prevChar == ' ' || !IsChainableNotRight(prevChar) && !IsWord(prevChar))
                {
                    // The test inside this block always holds given the outer condition, so the
                    // original first character of the piece gets alone here.
                    if (index == s.Count - 1)
                    {
                        if (imbemindwell)
                        {
                            if (prevChar == ' ' || !IsWord(prevChar) || IsSpace(prevChar))
                            {
                                return alone;
                            }
                        }
                    }
                    // When the preceding character also does not join, the letter stands alone;
                    // otherwise it takes the end form.
                    if (passedWell && !IsChainableNotRight(nextChar))
                    {
                        if (nextChar == ' ' || !IsWord(nextChar) || IsSpace(nextChar))
                        {
                            return alone;
                        }
                    }
                    return end;
                }
            }

            // Neither side joins, or there are no neighbours at all, so the result is alone.
            if (!imbemindwell || (imbemindwell && !IsChainableNotRight(prevChar) &&
                                  (prevChar == ' ' || !IsWord(prevChar))))
            {
                if (!passedWell || (passedWell && !IsChainableNotRight(nextChar) &&
                                    (nextChar == ' ' || !IsWord(nextChar) || IsSpace(nextChar))))
                {
                    return alone;
                }
            }

            // Only the following side joins, so the letter takes the start form.
            if (!passedWell || (passedWell && !IsChainableNotRight(nextChar) &&
                                (nextChar == ' ' || !IsWord(nextChar) || IsSpace(nextChar))))
            {
                return start;
            }
            // Both sides join, giving mid, except when the following character has code 1569,
            // which falls through to end.
            if (imbemindwell && prevChar != 1569)
            {
                return mid;
            }
            return end;
        }


        /// <summary>
        /// Matches the four alef variants written as literals when the next list slot (the
        /// preceding original character) is lam. The result is one of two ab strings, chosen by
        /// whether the character two slots away is in chainableChar and not in
        /// chainableCharNotLeft.
        /// </summary>
        private static bool IsLamAlef(bool imbemindwell, bool passedWell, bool islamelef, char currchar, char prevChar, char nextChar, char nextSyll,
            out string result)
        {
            if (passedWell && nextChar == 'ل' && currchar == 'ا')
            {
                if (islamelef && IsWord(nextSyll) && !IsSpace(nextSyll))
                {
                    result = StringDecoder.ab(-155281297);
                }
                else
                {
                    result = StringDecoder.ab(-155281284);
                }

                return true;
            }
            if (passedWell && nextChar == 'ل' && currchar == 'آ')
            {
                if (islamelef && IsWord(nextSyll) && !IsSpace(nextSyll))
                {
                    result = StringDecoder.ab(-155281347);
                }

                else
                {
                    result = StringDecoder.ab(-155280950);
                }

                return true;
            }
            if (passedWell && nextChar == 'ل' && currchar == 'إ')
            {
                if (islamelef && IsWord(nextSyll) && !IsSpace(nextSyll))
                {
                    result = StringDecoder.ab(-155281373);
                }
                else
                {
                    result = StringDecoder.ab(-155281360);
                }

                return true;
            }
            if (passedWell && nextChar == 'ل' && currchar == 'أ')
            {
                if (islamelef && IsWord(nextSyll) && !IsSpace(nextSyll))
                {
                    result = StringDecoder.ab(-155281399);
                }
                else
                {
                    result = StringDecoder.ab(-155281386);
                }

                return true;
            }
            result = string.Empty;
            return false;
        }

        /// <summary>
        /// Each predicate tests one character by substring search in a single set string.
        /// </summary>
        private static bool IsLeadingAttachable(char ch)
        {
            return BussinePrefix.Contains(ch.ToString());
        }
        private static bool IsSpace(char ch)
        {
            return chainableCharNotLeft.Contains(ch.ToString());
        }

        private static bool IsWord(char ch)
        {
            return chainableChar.Contains((ch).ToString());
        }

        private static bool IsChainableNotRight(char ch)
        {
            return chainableCharNotRight.Contains(ch.ToString());
        }

        /// <summary>
        /// IsChainableLeft reads directionalBeforeMuliplicativeMinus and IsChainableRight reads
        /// directionalAfterMuliplicativeMinus; ProvideNextMode treats both sets as one run type.
        /// </summary>
        private static bool IsChainableLeft(char ch)
        {
            return directionalBeforeMuliplicativeMinus.Contains(ch.ToString());
        }

        private static bool IsChainableRight(char ch)
        {
            return directionalAfterMuliplicativeMinus.Contains(ch.ToString());
        }

        private static bool IsLeftAttachable(char ch)
        {
            return leftAttachableChar.Contains(ch.ToString());
        }

        private static bool IsRightAttachable(char ch)
        {
            return rightAttachableChar.Contains(ch.ToString());
        }

        /// <summary>
        /// Appends the joiner after every element, including the last; a null sequence gives an
        /// empty string.
        /// </summary>
        private static string joinAll(IEnumerable ss, string joiner)
        {
            string ret = string.Empty;
            if (ss != null) foreach (object s in ss) ret += s + joiner;
            return ret;
        }

        /// <summary>
        /// Output from convertPart passes through here. A result longer than one character that
        /// lacks the ab(-155280937) prefix is cut to its first character.
        /// </summary>
        private static string getDecodedChar(string hexString)
        {
            if (hexString.Length == 0)
                return string.Empty;
            // Prefix test is case-insensitive because the input is lowercased first.
            if (!hexString.ToLower().StartsWith(StringDecoder.ab(-155280937)))
                return hexString[0].ToString();

            // Parses everything after the first two characters as hex; a non-hex tail throws
            // FormatException, caught by doReOrder, and the cast to char keeps only the low 16
            // bits.
            var unicode = int.Parse(hexString.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier);
            var resultString = (char)unicode;
            return resultString.ToString();
        }

        /// <summary>
        /// Packs space-split words greedily into lines and emits them in reverse order (last line
        /// first), each followed by ab(-155282071). Trace for bias 6 and "aa bb cc": each word
        /// counts 3. "aa" is taken, "bb" reaches 6 and flushes line "aa", and the count resets to
        /// 0, so "cc" joins "bb". The output is line "bb cc" then line "aa".
        /// </summary>
        private static string SeperateString(string source)
        {
            string temp = string.Empty;
            string result = string.Empty;
            var strarray = source.Split(' ');
            int lenght = 0;
            // Sized from the source length divided by the bias, plus two.
            var resArray = new string[source.Length / mWordWrapBias + 2];
            int resArrayIdx = 0;
            for (int t_strarray = 0; t_strarray < strarray.Length; ++t_strarray)
            {
                int len = strarray[t_strarray].Length + 1;//+ 1 for its ' '

                // A word is moved to a new line once the running count would reach the bias; an
                // empty current line always accepts it, so an overlong word gets its own line.
                if (lenght + len >= mWordWrapBias && temp != string.Empty)
                {
                    lenght = 0;
                    resArray[resArrayIdx] = temp + StringDecoder.ab(-155282071);
                    resArrayIdx++;
                    temp = strarray[t_strarray] + StringDecoder.ab(-155281720);
                }
                else
                {
                    temp = temp + strarray[t_strarray] + StringDecoder.ab(-155281720);
                    lenght += len;
                }
            }
            if (temp != string.Empty)
            {
                resArray[resArrayIdx] = temp + StringDecoder.ab(-155282071);
                resArrayIdx++;
            }
            // Walks backwards, so the last line comes first; empty or unused slots are skipped.
            for (int i = resArray.Length - 1; i >= 0; i--)
            {
                if (!String.IsNullOrEmpty(resArray[i]))
                {
                    result += resArray[i];
                }
            }
            // Removes two characters from either end, but only when the source did not itself
            // start or end with the separator.
            if (!source.EndsWith(StringDecoder.ab(-155282071)) && result.EndsWith(StringDecoder.ab(-155282071)))
            {
                result = result.Substring(0, result.Length - 2);
            }
            if (!source.StartsWith(StringDecoder.ab(-155282071)) && result.StartsWith(StringDecoder.ab(-155282071)))
            {
                result = result.Substring(2, result.Length - 2);
            }
            return result;

        }

        /// <summary>
        /// Splits a part into runs by character class (lowercased copy for classification, original
        /// characters for output). Non-None runs are reversed by GetSubStr, and the run order is
        /// reversed in left-to-right mode. For example, an Alpha run "ba" followed by a None run
        /// "x" gives "abx" in right-to-left mode and "xab" in left-to-right mode.
        /// </summary>
        private static string SubString(string s1)
        {
            ArrayList code = new ArrayList((s1.ToLower()).ToCharArray());
            ArrayList crstr = new ArrayList((s1).ToCharArray());
            List<string> byt = new List<string>();
            string sb = string.Empty;
            TextRunType lastMode = TextRunType.None;
            TextRunType currMode = TextRunType.None;
            bool mustDo = false;
            int t_code;
            // A run is flushed whenever the class differs from the previous character's; the first
            // flush has an empty buffer and adds nothing.
            for (t_code = 0; t_code < code.Count; ++t_code)
            {
                mustDo = false;
                currMode = ProvideNextMode(code, t_code, lastMode, currMode);

                if (currMode != lastMode)
                {
                    mustDo = true;
                    if (lastMode == TextRunType.Alpha && currMode == TextRunType.Directional)
                    {
                        mustDo = true;
                    }
                }
                if (mustDo)
                {
                    GetSubStr(lastMode, sb, ref byt);
                    sb = string.Empty;
                    lastMode = currMode;
                }
                sb += crstr[t_code];
            }
            GetSubStr(lastMode, sb, ref byt);
            StringBuilder result = new StringBuilder();
            if (mSetIsLtrText)
            {
                for (int k = byt.Count - 1; k >= 0; k--)
                {
                    result.Append(byt[k]);
                }
            }
            else
            {
                foreach (string j in byt)
                {
                    result.Append(j);
                }
            }

            {
                var result2 = result.ToString();
                return result2;
            }
        }

        /// <summary>
        /// Drops empty runs, keeps None runs as they are and reverses the other four run types with
        /// FindStr.
        /// </summary>
        private static void GetSubStr(TextRunType lastMode, string sb, ref List<string> byt)
        {
            if (sb == string.Empty)
            {
                return;
            }
            TextRunType temp9 = lastMode;
            switch (temp9)
            {
            case TextRunType.None:
                byt.Add(sb);
                break;
            case TextRunType.Alpha:
                sb = FindStr(sb);
                byt.Add(sb);
                break;
            case TextRunType.Numeric:
                sb = FindStr(sb);
                byt.Add(sb);
                break;
            case TextRunType.MultiliplicativeMinus:
                sb = FindStr(sb);
                byt.Add(sb);
                break;
            case TextRunType.Directional:
                sb = FindStr(sb);
                byt.Add(sb);
                break;
            }
        }

        /// <summary>
        /// Classifies one lowercased character, first match wins: EnglChars gives Alpha, either
        /// directional set gives MultiliplicativeMinus, BussinePrefix gives Directional, anything
        /// else None. Assigning lastMode here does not reach the caller, because it is passed by
        /// value.
        /// </summary>
        private static TextRunType ProvideNextMode(ArrayList code, int t_code, TextRunType lastMode, TextRunType currMode)
        {
            if (EnglChars.IndexOf((char)code[t_code]) > -1)
            {
                if (t_code == 0)
                    lastMode = TextRunType.Alpha;
                currMode = TextRunType.Alpha;
            }
            else if ((directionalAfterMuliplicativeMinus.IndexOf((char)code[t_code]) > -1) ||
                     (directionalBeforeMuliplicativeMinus.IndexOf((char)code[t_code]) > -1))
            {
                if (t_code == 0)
                    lastMode = TextRunType.MultiliplicativeMinus;
                currMode = TextRunType.MultiliplicativeMinus;
            }
            else if (BussinePrefix.IndexOf((char)code[t_code]) > -1)
            {
                if (t_code == 0)
                    lastMode = TextRunType.Directional;
                currMode = TextRunType.Directional;
            }
            else
            {
                if (t_code == 0)
                    lastMode = TextRunType.None;
                currMode = TextRunType.None;
            }
            return currMode;
        }

        /// <summary>
        /// Reverses a string one UTF-16 unit at a time.
        /// </summary>
        private static string FindStr(string s1)
        {
            StringBuilder nu = new StringBuilder();
            for (int i = s1.Length - 1; i >= 0; i--)
            {
                nu.Append(s1[i]);
            }
            return nu.ToString();
        }

        /// <summary>
        /// Digit handling in convertPart: ArabicFormat maps the first digit block of LetterKeys
        /// onto the second, EnglishFormat maps the second onto the first, and KeepOriginalFormat,
        /// the default of GetText, leaves both.
        /// </summary>
        public enum NumberFormat : byte
        {
            ArabicFormat = 0,
            EnglishFormat = 1,
            KeepOriginalFormat = 2,
        }
    }
}
