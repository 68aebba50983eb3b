/*
 * Evaluates an integer arithmetic formula held in a string, such as "1+2*(3-4)". TryCalc scans the
 * top level and splits it at '+' and '-'. Each term goes first to TryParse as a plain number, then
 * to TryMulDiv as a chain of '*', '/' and '%'. TryMulDiv sends any bracketed operand, with its
 * brackets removed, to a fresh Calc's TryCalc, so brackets recurse through both levels. SkipBraces
 * lets both scanners jump over a bracket group so that operators inside it are not split on.
 */
using System.Globalization;

namespace Calc_Int
{
    /// <summary>
    /// 整数型文字列を返す
    /// </summary>
    public class Calc
    {

        /// <summary>
        /// 計算式
        /// </summary>
        public string Formula { get; set; }

        /// <summary>
        /// エラー
        /// </summary>
        private const int ERR = -1;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="str">文字列「１＋２」</param>
        public Calc(string str = "")
        {
            // An empty argument leaves Formula null. TryCalc later treats that as "", which fails.
            if (str != string.Empty) Formula = str;
        }

        /// <summary>
        /// 計算スタート
        /// </summary>
        /// <param name="sol">答え</param>
        /// <param name="str">「１＋２」</param>
        /// <returns>成功はtrue</returns>
        public bool TryCalc(ref int sol, string str = "")
        {
            // left and right are the start and end indexes of the current term, and ERR (-1) means
            // unset. ptr is the scan position.
            int ptr, left, right;
            // nBuf holds the last term's value. It starts at 0, which gives a leading sign a 0
            // left operand.
            var nBuf = 0;
            var sign = 0;      // (足し算/引き算)
            // err is true while the last non-space character read was an operator. Two operators
            // in a row, or a formula that ends in one, therefore fail.
            var err = false;
            sol = 0;
            // A non-empty argument replaces Formula. An empty one evaluates the stored Formula
            // again.
            if (str == string.Empty)
                str = Formula ?? string.Empty;
            else
                Formula = str;
            right = left = ERR;
            for (ptr = 0; ptr < str.Length; ptr++)
            {
                if (char.IsWhiteSpace(str, ptr))
                {
                    // Whitespace after a term fixes its end, so "12 +3" yields the term "12".
                    if (left > ERR && right <= ERR)
                        right = ptr - 1;
                    continue;
                }
                switch (str[ptr])
                {
                    case '+':
                    case '-':
                        if (err) return false;

                        // A leading sign has no left operand, so it applies to 0: "-5" evaluates
                        // to 0-5 = -5.
                        if (ERR == left)
                        {
                            left = ptr + 1;
                        }
                        else
                        {
                            // If no whitespace closed the term, it ends just before this operator.
                            if (ERR >= right)
                                right = ptr - 1;
                            var rstr = str.Substring(left, (right - left) + 1);
                            // A term that is not a plain number is treated as a '*', '/' and '%'
                            // chain, so "2*3" in "1+2*3" comes back as 6.
                            if (!TryParse(ref nBuf, rstr) && !TryMulDiv(ref nBuf, rstr)) return false;
                        }

                        // The previous sign is applied now and this operator's sign is stored for
                        // the next term. For "1+2*3": sol=1, then at the end sol = 1 + 6 = 7.
                        if (sign == 0)
                        {
                            sol = nBuf;
                        }
                        else if (sign == 1)
                        {
                            sol += nBuf;
                        }
                        else if (sign == 2)
                        {
                            sol -= nBuf;
                        }


                        if (str[ptr] == '+') 
                            sign = 1;
                        else if (str[ptr] == '-') 
                            sign = 2;

                        // Resetting both indexes starts a new term. This also discards left = ptr
                        // + 1 from the leading-sign case.
                        right = left = ERR;
                        err = true;
                        break;
                    case '%':
                    case '*':
                    case '/':
                        if (left == ERR) return false;
                        if (err) return false;
                        // right = left marks the term as still open: the next term character sees
                        // left == right, clears right, and the whole "2*3" stays one term for
                        // TryMulDiv.
                        right = left;
                        err = true;
                        break;
                    case ',':
                    case '.':
                    default:
                        // ',' and '.' fall through to here, so "1,000" or "1.0" stay inside one
                        // term for TryParse.
                        if (left == ERR)
                            left = ptr;
                        else if (left == right)
                            right = ERR;
                        else if (left > ERR && right > ERR) return false;

                        // After a bracket group, right points at its ')'. The group stays in the
                        // term, and TryMulDiv evaluates it.
                        if (str[ptr] == '(')
                        {
                            if (!SkipBraces(str, ref ptr)) return false;
                            right = ptr;
                        }
                        err = false;
                        break;
                }
            }
            // A formula that ends in an operator fails, and so does one with no term at all.
            if (err) return false;
            if (left == ERR) return false;
            if (right == ERR)
                right = ptr - 1;
            // The last term runs to the end of the string unless whitespace or ')' already fixed
            // right.
            var str2 = str.Substring(left, (right - left) + 1);
            if (!TryParse(ref nBuf, str2) && !TryMulDiv(ref nBuf, str2)) return false;


            if (sign == 0)
            {
                sol = nBuf;
            }
            else if (sign == 1)
            {
                sol += nBuf;
            }
            else if (sign == 2)
            {
                sol -= nBuf;
            }
            return true;
        }

        /// <summary>
        /// 計算（掛け算・割り算・剰余）
        /// </summary>
        private bool TryMulDiv(ref int sol, string str)
        {
            int ptr, left, right;
            var nBuf = 0;
            var sign = 0;     // (掛け算/割り算/剰余)
            sol = 0;
            ptr = 0;
            right = left = ERR;
            // The inner for loop scans the whole string once, so this while loop exits after a
            // single pass.
            while (ptr < str.Length)
            {
                for (ptr = 0; ptr < str.Length; ptr++)
                {
                    if (char.IsWhiteSpace(str, ptr))
                    {
                        // As in TryCalc, whitespace closes the current operand.
                        if (left >= 0 && right < 0)
                            right = ptr - 1;
                        continue;
                    }

                    switch (str[ptr])
                    {
                        case '%':
                        case '*':
                        case '/':
                            string rStr;
                            // After its opening '(' is dropped, a bracketed operand is evaluated
                            // recursively by a new Calc, so this one's Formula stays. right already
                            // points just before ')', because it was set to ptr - 1 after SkipBraces.
                            if (str[left] == '(')
                            {
                                left++;
                                rStr = str.Substring(left, (right - left) + 1);
                                if (!new Calc().TryCalc(ref nBuf, rStr)) return false;
                            }
                            else
                            {
                                // A plain operand with no closing whitespace ends just before the
                                // operator.
                                if (right < 0)
                                    right = ptr - 1;
                                rStr = str.Substring(left, (right - left) + 1);
                                if (!TryParse(ref nBuf, rStr)) return false;
                            }
                            
                            // sign 0 stores the first operand; 1 multiplies, 2 divides and 3 takes
                            // the remainder. Evaluation is strictly left to right, so "7%4*2"
                            // gives (7%4)*2 = 6. A '/' or '%' by 0 fails the formula.
                            if (sign >= 2 && nBuf == 0) return false;
                            if (sign == 0)
                            {
                                sol = nBuf;
                            }
                            else if (sign == 1)
                            {
                                sol *= nBuf;
                            }
                            else if (sign == 2)
                            {
                                sol /= nBuf;
                            }
                            else if (sign == 3)
                            {
                                sol %= nBuf;
                            }

                            if (str[ptr] == '*') 
                                sign = 1;
                            else if (str[ptr] == '/') 
                                sign = 2;
                            else if (str[ptr] == '%') 
                                sign = 3;

                            right = left = ERR;
                            break;
                        default:
                            // Here right stays unset until whitespace, an operator or a bracket
                            // sets it. A character that follows a closed operand fails.
                            if (left < 0) 
                                left = ptr;
                            else if (left >= 0 && right >= 0)
                                return false;

                            if (str[ptr] == '(')
                            {
                                if (!SkipBraces(str, ref ptr)) return false;
                                // right stops just before ')', so that once '(' is dropped the
                                // substring is exactly the inner formula. For "2*(3+4)" that gives
                                // "3+4" and then 2*7 = 14.
                                right = ptr - 1;
                            }
                            break;
                    }
                }
            }
            // The final operand is evaluated the same way as those before an operator. An empty
            // bracket "()" gives "", and the nested TryCalc fails on it.
            if (str[left] == '(')
            {
                left++;
                var str2 = str.Substring(left, (right - left) + 1);
                if (!new Calc().TryCalc(ref nBuf, str2)) return false;
            }
            else
            {
                if (right < 0)
                    right = ptr - 1;
                var str2 = str.Substring(left, (right - left) + 1);
                if (!TryParse(ref nBuf, str2)) return false;
            }

            if (sign >= 2 && nBuf == 0) return false;
            if (sign == 0)
            {
                sol = nBuf;
            }
            else if (sign == 1)
            {
                sol *= nBuf;
            }
            else if (sign == 2)
            {
                sol /= nBuf;
            }
            else if (sign == 3)
            {
                sol %= nBuf;
            }
            return true;
        }

        /// <summary>
        /// 文字列から数値へ
        /// </summary>
        /// <param name="sol">数字</param>
        /// <param name="str">文字列「100」</param>
        /// <returns>成功はtrue</returns>
        private bool TryParse(ref int sol, string str)
        {
            sol = 0;
            // 文字列の長さ
            int len = str.Length;
            // A "0b" or "0B" prefix reads the rest as binary digits, so "0b101" is 5. "0b" with
            // nothing after it yields 0 and succeeds.
            if (len == 0) return false;

            // プレフィックス
            if (len > 1 && str[0] == '0' && (str[1] == 'B' || str[1] == 'b'))
            {
                for (int ptr = 2; ptr < len; ptr++)
                {
                    if (str[ptr] < '0' || str[ptr] > '1') return false;
                    sol = (sol * 2) + (str[ptr] - '0');
                }
            }
            else if (len > 1 && str[0] == '0' && (str[1] == 'X' || str[1] == 'x'))
            {
                // The ja-JP culture fixes ',' as the thousands separator and '.' as the decimal
                // point.
                var ci = new CultureInfo("ja-JP");
                if (!int.TryParse(str.Substring(2), NumberStyles.HexNumber, ci,out sol))
                    return false;
            }
            else
            {
                var ci = new CultureInfo("ja-JP");
                // NumberStyles.Number accepts thousands separators and a decimal point. "1,000"
                // gives 1000 and "1.0" gives 1, but "1.5" fails because an int cannot hold a
                // fraction.
                if (!int.TryParse(str, NumberStyles.Number, ci, out sol))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 括弧ｼｮｯﾄﾞ
        /// </summary>
        /// <param name="str">式</param>
        /// <param name="ptr">文字列配列位置</param>
        /// <returns>成功はtrue、失敗はfalse</returns>
        private bool SkipBraces(string str, ref int ptr)
        {
            // 文字列の長さ
            int len = str.Length;

            // The call must start on a '('. On success, ptr is left on its matching ')', and the
            // callers rely on that index.
            if (ptr >= len || str[ptr] != '(') return false;
            ptr++;
            while (ptr < len && str[ptr] != ')')
            {
                // A nested '(' recurses, and the recursion moves ptr onto the inner ')'. In
                // "(1+(2))", the outer call ends at index 6.
                if (str[ptr] == '(' && !SkipBraces(str, ref ptr)) return false;
                ++ptr;
            }
            // Reaching the end of the string without a ')' means the brackets are unbalanced, so
            // the formula fails.
            if (ptr >= len || str[ptr] != ')') return false;
            return true;
        }

    } // end of public class
}
