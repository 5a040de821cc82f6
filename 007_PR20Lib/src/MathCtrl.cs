/*
 * Compiles a text formula built from numbers, registered tag names, the six operators % * + - / ^
 * and the 17 functions in FuncChar into a list of TOperate steps, then evaluates that list against
 * live tag values. Compilation runs in a fixed order: StrToInfix splits the text, CheckMinus
 * merges negative literals, three syntax checks run, InfixToPostfix reorders the tokens, and
 * PostfixToOperate builds the steps into m_Cfg. ChangeOperate swaps m_Cfg into m_RT, and Calculate
 * runs m_RT in order, with each step reading literals, tags or the results of earlier steps. The
 * static Tags list is shared by every instance. Errors at run time are reported through the ErrVal
 * sentinel rather than through exceptions.
 */
using System;
using System.Collections.Generic;
using JerrysLib;
using ControlsLib;
using DataStore;

namespace PR20_Lib
{
    public class MathCtrl
    {
        /// <summary>
        /// Operator and function codes share one numbering space in TOperate.m_OP. An OP_NONE step
        /// passes its single operand through unchanged.
        /// </summary>
        private const int OP_NONE = 0;
        private const int OP_ADD = 1;
        private const int OP_SUB = 2;
        private const int OP_MUL = 3;
        private const int OP_DIV = 4;
        private const int OP_POW = 5;
        private const int OP_MOD = 6;

        /// <summary>
        /// Each FN_ value equals its FuncChar index plus FN_SIN, and GetFuncCode relies on that.
        /// Reordering FuncChar or these constants separately breaks the mapping from names to
        /// codes.
        /// </summary>
        private const int FN_SIN = 7;
        private const int FN_COS = 8;
        private const int FN_EXP = 9;
        private const int FN_SQRT = 10;
        private const int FN_LN = 11;
        private const int FN_LOG = 12;
        private const int FN_ABS = 13;
        private const int FN_POW = 14;		// POW(x1,x2)=x1^x2
        private const int FN_ROUND = 15;	// round(x)
        private const int FN_HI = 16;		// HI(x1,x2,...,xn)
        private const int FN_LO = 17;		// LO(x1,x2,...,xn)
        private const int FN_INV = 18;		// INV(x)
        private const int FN_TG = 19;		// TG(x)
        private const int FN_CTG = 20;		// CTG(x)
        private const int FN_ASIN = 21;		// ASIN(x)
        private const int FN_ACOS = 22;		// ACOS(x)
        private const int FN_ATG = 23;		// ATG(x)
        private const int MAX_OPERAND = 20;

        /// <summary>
        /// Operand kinds: VALUE holds a literal in m_Value, OPERATE holds the index of an earlier
        /// step in m_Idx, and TAG reads a tag through m_Ptr. GetOperand returns ErrVal for any
        /// other kind.
        /// </summary>
        private const int TYP_VALUE = 0;
        private const int TYP_OPERATE = 1;
        private const int TYP_TAG = 2;
        private const int TYP_PTR_DW = 3;
        private const int TYP_PTR_USCH = 4;

        /// <summary>
        /// ErrVal is the error sentinel. A step result at or above it is reported as ErrVal and
        /// stops Calculate. ErrExp is the decimal exponent that the overflow pre-checks in IsErrVal
        /// and POW compare against.
        /// </summary>
        private const double ErrVal = 1.7e+308;
        private const double ErrExp = 308;

        /// <summary>
        /// Operand names are matched exactly against this list with List.Contains, so a tag has to
        /// be added before any expression that uses it is compiled. Duplicates are harmless.
        /// </summary>
        public static List<string> Tags = new List<string>();
        /// <summary>
        /// Names are matched case-sensitively, so "sin" is neither a function nor a keyword and
        /// fails Check_Infix_String.
        /// </summary>
        public string[] FuncChar = new string[] { "SIN", "COS", "EXP", "SQRT", "LN", "LOG", "ABS", "POW", "ROUND", "HI", "LO", "INV", "TG", "CTG", "ASIN", "ACOS", "ATG" };
        /// <summary>
        /// pTag supplies the expression text in m_MathExpr and receives each Calculate result in
        /// ValueDouble.
        /// </summary>
        public TagData pTag = null;

        /// <summary>
        /// These two lists act as a double buffer: compilation always writes m_Cfg, Calculate
        /// always reads m_RT, and ChangeOperate swaps them.
        /// </summary>
        private List<TOperate> m_Cfg = new List<TOperate>();
        private List<TOperate> m_RT = new List<TOperate>();
        /// <summary>
        /// m_ExprChg starts true so that the first ChangeOperate always swaps. After that it is set
        /// only when a successful compile sees text different from m_Expr.
        /// </summary>
        private string m_Expr = "";
        private bool m_ExprChg = true;

        /// <summary>
        /// These are scratch lists that are cleared and refilled on every compile, so one instance
        /// should not compile two expressions at the same time.
        /// </summary>
        private List<string> m_Infix = new List<string>();
        private List<string> m_Postfix = new List<string>();
        private List<string> OpStack = new List<string>();
        /// <summary>
        /// This is a FIFO of comma counts, filled by InfixToPostfix as each function call closes
        /// and consumed from the front by GetOPCode. Both walk the calls in postfix order, so each
        /// count lines up with its call.
        /// </summary>
        private List<int> m_OPComma = new List<int>();
        /// <summary>
        /// This is the operand stack used while building steps. Once a step is built, its result is
        /// pushed back as a TYP_OPERATE operand.
        /// </summary>
        private List<TOperand> m_VStack = new List<TOperand>();

        public MathCtrl()
        {
        }

        /// <summary>
        /// pTag must be non-null when Init is called, because SetExpression reads pTag.m_MathExpr
        /// right away.
        /// </summary>
        public void Init(TagData TagCfg)
        {
            pTag = TagCfg;
            SetExpression();
        }

        /// <summary>
        /// The error position is discarded here, and ChangeOperate runs even if compilation failed.
        /// When the first compile fails, m_Cfg is still empty, so m_RT becomes empty and Calculate
        /// returns 0.
        /// </summary>
        public void SetExpression()
        {
            int Error = 0;

            CompileExpression(pTag.m_MathExpr, ref Error);
            ChangeOperate();
        }

        /// <summary>
        /// This appends to the list shared by all MathCtrl instances.
        /// </summary>
        public static void AddTag(string TagName)
        {
            Tags.Add(TagName);
        }

        /// <summary>
        /// Returns false on a null or empty string, or when a syntax check fails. On failure, Error
        /// is the character length of the tokens up to and including the offending one. For "A+*B"
        /// the failure is at token 1 (no operand follows "+"), so Error = 1+1 = 2.
        /// </summary>
        public bool CompileExpression(string ExprStr, ref int Error)
        {
            if (ExprStr == null || ExprStr == "") return false;

            StrToInfix(ExprStr, m_Infix);
            // Negative literals are merged before the checks, so that "2*-3" passes as the operand
            // "-3" instead of failing as two operators in a row.
            CheckMinus(m_Infix);

            int Error1 = 0;
            bool bProcc = Check_Infix_String(m_Infix, ref Error1);
            if (bProcc) bProcc = Check_Infix_Syntax(m_Infix, ref Error1);
            if (bProcc) bProcc = Check_Func_Syntax(m_Infix, ref Error1);
            if (!bProcc)
            {
                int Len = 0;
                for (int i = 0; i <= Error1; i++) Len += m_Infix[i].Length;
                Error = Len;
                return false;
            }

            // This point is reached only after all three checks pass, so the conversion steps can
            // assume balanced parentheses and valid function argument counts.
            InfixToPostfix(m_Infix, m_Postfix);
            PostfixToOperate(m_Postfix, m_Cfg);

            // A successful compile of unchanged text still rebuilds m_Cfg, but it leaves m_ExprChg
            // false, so ChangeOperate keeps the existing m_RT.
            if (m_Expr != ExprStr)
            {
                m_Expr = ExprStr;
                m_ExprChg = true;
            }
            return true;
        }

        /// <summary>
        /// Each of the nine signs %()*+,-/^ ends the current token and becomes its own token. Every
        /// other character, spaces included, is appended to the current token. For example,
        /// "SIN(A)+2" splits into SIN ( A ) + 2.
        /// </summary>
        private void StrToInfix(string ExprStr, List<string> pInfix)
        {
            string str, Buf = "";

            pInfix.Clear();
            while (ExprStr.Length > 0)
            {
                str = ExprStr.Substring(0, 1);
                switch (str.ToCharArray()[0])
                {
                    case '%':	// remainder
                    case '(':	// left parenthesis
                    case ')':	// right parenthesis
                    case '*':	// multiplication
                    case '+':	// addition
                    case ',':	// comma
                    case '-':	// subtraction
                    case '/':	// division
                    case '^':	// power
                        if (Buf.Length > 0) pInfix.Add(Buf);
                        pInfix.Add(str);
                        Buf = "";
                        break;
                    default:
                        Buf += str;
                        break;
                }
                ExprStr = ExprStr.Remove(0, 1);
            }
            if (Buf.Length > 0) pInfix.Add(Buf);
        }

        private bool Is_L(string Str)
        {
            if (Str == "(") return true;
            else return false;
        }

        private bool Is_R(string Str)
        {
            if (Str == ")") return true;
            else return false;
        }

        private bool IsComma(string Str)
        {
            if (Str == ",") return true;
            else return false;
        }

        private bool IsOP(string Str)
        {
            if (Str.Length == 1)
            {
                switch (Str.ToCharArray()[0])
                {
                    case '%':
                    case '*':
                    case '+':
                    case '-':
                    case '/':
                    case '^':
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A "-" is joined to the following number when it is the first token or comes after "(" or
        /// an operator. For example, ["(","-","3",")"] becomes ["(","-3",")"]. In "2-3" the "-"
        /// comes after an operand, so it stays a binary minus. A "-" before a tag name is never
        /// merged.
        /// </summary>
        private void CheckMinus(List<string> pInfix)
        {
            int i;
            string Str0, Str;
            bool bFlag = false;

            for (i = 0; i < pInfix.Count; i++)
            {
                Str0 = pInfix[i];
                if (Str0 == "-")
                {
                    bFlag = false;
                    if (i + 1 < pInfix.Count)
                    {
                        if (i == 0 && PR20_Global.IsNumber(pInfix[i + 1])) bFlag = true;
                        else if (i > 0 && PR20_Global.IsNumber(pInfix[i + 1]))
                        {
                            if (Is_L(pInfix[i - 1]) || IsOP(pInfix[i - 1])) bFlag = true;
                        }
                        if (bFlag)
                        {
                            Str = Str0;
                            Str += pInfix[i + 1];
                            pInfix[i] = Str;
                            // After the removal, the merged token is at index i and the loop
                            // resumes at the token after it.
                            pInfix.RemoveAt(i + 1);
                        }
                    }
                }
            }
        }

        private bool IsFunc(string Str)
        {
            for (int i = 0; i < FuncChar.Length; i++)
            {
                if (Str == FuncChar[i]) return true;
            }
            return false;
        }

        private bool IsParenthesis(string Str)
        {
            if (Str == "(" || Str == ")") return true;
            else return false;
        }

        /// <summary>
        /// Only names already registered with AddTag count as tags.
        /// </summary>
        private bool IsTagName(string Str)
        {
            return Tags.Contains(Str);
        }

        private bool IsKeyWord(string Str)
        {
            if (IsOP(Str)) return true;
            else if (IsFunc(Str)) return true;
            else if (IsParenthesis(Str)) return true;
            else if (IsComma(Str)) return true;
            else if (IsTagName(Str)) return true;
            else return false;
        }

        private bool IsOperand(string Str)
        {
            // Any token that PR20_Global.IsNumber accepts, or that is a registered tag name, is
            // treated as a value.
            return PR20_Global.IsNumber(Str) | IsTagName(Str);
        }

        private int GetFuncCode(string Str)
        {
            for (int i = 0; i < FuncChar.Length; i++)
            {
                // FuncChar index 0 ("SIN") maps to FN_SIN.
                if (Str == FuncChar[i]) return i + FN_SIN;
            }
            // -1 matches none of the FN_ cases, so Check_Func_Syntax ignores tokens that are not
            // functions.
            return -1;
        }

        /// <summary>
        /// "^" has the same priority as "*", "/" and "%", and InfixToPostfix pops on equal
        /// priority. So "A*B^C" evaluates as (A*B)^C and "A^B^C" as (A^B)^C. Functions get priority
        /// 2, but InfixToPostfix only compares tokens that are IsOP.
        /// </summary>
        private int GetPriority(string OPStr)
        {
            if (OPStr == "+" || OPStr == "-") return 0;
            else if (OPStr == "*" || OPStr == "/" || OPStr == "%" || OPStr == "^") return 1;
            else
            {
                for (int i = 0; i < FuncChar.Length; i++)
                {
                    if (OPStr == FuncChar[i]) return 2;
                }
                return 0;
            }
        }

        /// <summary>
        /// By the time this runs, the checks have made sure every non-number operand is a
        /// registered tag. A new TTagPtr is resolved for each occurrence of that tag.
        /// </summary>
        private TOperand StrToOperand(string Str)
        {
            TOperand Ptr = new TOperand();
            if (PR20_Global.IsNumber(Str))
            {
                Ptr.m_Type = TYP_VALUE;
                Ptr.m_Value = Double.Parse(Str);
            }
            else
            {
                Ptr.m_Type = TYP_TAG;
                Ptr.m_Ptr = GetTagPtr(Str);
            }
            return Ptr;
        }

        private TTagPtr GetTagPtr(string Str)
        {
            if (Tags.Contains(Str)) return new TTagPtr(Str);
            else return null;
        }

        /// <summary>
        /// Besides returning the code, this consumes the front entry of m_OPComma for POW, HI and
        /// LO. It therefore has to be called once per operator, in postfix order, and only after
        /// InfixToPostfix has filled the queue.
        /// </summary>
        private int GetOPCode(string Str, ref int OpndCnt)
        {
            int OpCode = OP_NONE;

            if (Str == "+") OpCode = OP_ADD;
            else if (Str == "-") OpCode = OP_SUB;
            else if (Str == "*") OpCode = OP_MUL;
            else if (Str == "/") OpCode = OP_DIV;
            else if (Str == "^") OpCode = OP_POW;
            else if (Str == "%") OpCode = OP_MOD;
            else if (Str == "SIN") OpCode = FN_SIN;
            else if (Str == "COS") OpCode = FN_COS;
            else if (Str == "EXP") OpCode = FN_EXP;
            else if (Str == "SQRT") OpCode = FN_SQRT;
            else if (Str == "LN") OpCode = FN_LN;
            else if (Str == "LOG") OpCode = FN_LOG;
            else if (Str == "ABS") OpCode = FN_ABS;
            else if (Str == "POW") OpCode = FN_POW;
            else if (Str == "ROUND") OpCode = FN_ROUND;
            else if (Str == "HI") OpCode = FN_HI;
            else if (Str == "LO") OpCode = FN_LO;
            else if (Str == "INV") OpCode = FN_INV;
            else if (Str == "TG") OpCode = FN_TG;
            else if (Str == "CTG") OpCode = FN_CTG;
            else if (Str == "ASIN") OpCode = FN_ASIN;
            else if (Str == "ACOS") OpCode = FN_ACOS;
            else if (Str == "ATG") OpCode = FN_ATG;
            switch (OpCode)
            {
                case OP_ADD:
                case OP_SUB:
                case OP_MUL:
                case OP_DIV:
                case OP_POW:
                case OP_MOD:
                    OpndCnt = 2;
                    break;
                case FN_SIN:
                case FN_COS:
                case FN_EXP:
                case FN_SQRT:
                case FN_LN:
                case FN_LOG:
                case FN_ABS:
                case FN_ROUND:
                case FN_INV:
                case FN_TG:
                case FN_CTG:
                case FN_ASIN:
                case FN_ACOS:
                case FN_ATG:
                    OpndCnt = 1;
                    break;
                case FN_POW:
                    OpndCnt = 2;
                    // POW's own comma count is the front entry, so it is dropped for HI/LO.
                    if (m_OPComma.Count > 0) m_OPComma.RemoveAt(0);
                    break;
                case FN_HI:
                case FN_LO:
                    // Operand count is commas plus one, so HI(A,B,C), which records 2 commas, pops
                    // 3 operands.
                    OpndCnt = m_OPComma[0] + 1;
                    if (m_OPComma.Count > 0) m_OPComma.RemoveAt(0);
                    break;
            }
            return OpCode;
        }

        /// <summary>
        /// Tag operands are read live, so each Calculate call sees the current tag values.
        /// </summary>
        private double GetOperand(TOperand Ptr)
        {
            switch (Ptr.m_Type)
            {
                case TYP_VALUE: return Ptr.m_Value;
                case TYP_OPERATE:
                    // m_Idx was assigned while the steps were in m_Cfg and is read after the swap
                    // into m_RT. It always points to an earlier step, so m_Result already holds
                    // this pass's value.
                    TOperate Operate = m_RT[Ptr.m_Idx];
                    return Operate.m_Result;
                case TYP_TAG:
                    return Ptr.m_Ptr.m_TagPtr.ValueDouble;
                default: return ErrVal;
            }
        }

        /// <summary>
        /// Each token must be a number or a keyword. On failure, Error holds the index of the first
        /// token that is neither.
        /// </summary>
        private bool Check_Infix_String(List<string> pInfix, ref int Error)
        {
            int Cnt = pInfix.Count;
            string Str;
            for (int i = 0; i < Cnt; i++)
            {
                Error = i;
                Str = pInfix[i];
                if (PR20_Global.IsNumber(Str)) continue;
                if (IsKeyWord(Str)) continue;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each token is checked against its neighbours, and parentheses are counted. Error is left
        /// at the index of the first token that breaks a rule.
        /// </summary>
        private bool Check_Infix_Syntax(List<string> pInfix, ref int Error)
        {
            int i, Cnt = pInfix.Count;
            string Str, PrevStr, NextStr;
            int LCnt = 0, RCnt = 0;

            PrevStr = "";
            NextStr = "";
            for (i = 0; i < Cnt; i++)
            {
                Error = i;
                Str = pInfix[i];
                if (i + 1 < Cnt) NextStr = pInfix[i + 1]; else NextStr = "";
                if (IsOperand(Str))
                {
                    // An operand must start the expression or follow an operator, "(" or comma. It
                    // must end the expression or be followed by an operator, ")" or comma. This
                    // rejects "2 3" and "A(".
                    if (i > 0 && !IsOP(PrevStr) && !Is_L(PrevStr) && !IsComma(PrevStr)) return false;
                    // Only a literal zero divisor is caught here. A tag or subexpression that
                    // evaluates to zero is turned into ErrVal by DoOperate.
                    if (PrevStr == "/" && PR20_Global.IsNumber(Str) && Double.Parse(Str) == 0) return false;
                    if (NextStr != "" && !IsOP(NextStr) && !Is_R(NextStr) && !IsComma(NextStr)) return false;
                }
                if (Is_L(Str))
                {
                    // "(" must start the expression or follow an operator, "(", function or comma.
                    // It must be followed by "(", an operand or a function, so "()" is rejected.
                    if (i > 0 && !IsOP(PrevStr) && !Is_L(PrevStr) && !IsFunc(PrevStr) && !IsComma(PrevStr)) return false;
                    if (NextStr != "" && !Is_L(NextStr) && !IsOperand(NextStr) && !IsFunc(NextStr)) return false;
                    LCnt++;
                }
                if (Is_R(Str))
                {
                    // A ")" with no "(" seen so far fails at once. The count check at the end
                    // catches any "(" left unclosed.
                    if (LCnt == 0) return false;
                    if (i > 0 && !IsOperand(PrevStr) && !Is_R(PrevStr)) return false;
                    if (NextStr != "" && !Is_R(NextStr) && !IsOP(NextStr) && !IsComma(NextStr)) return false;
                    RCnt++;
                }
                if (IsOP(Str))
                {
                    // An operator can never come first, so "-A" and "(-A)" are rejected, while
                    // "-3" passes because CheckMinus already merged it.
                    if (i == 0) return false;
                    if (!Is_R(PrevStr) && !IsOperand(PrevStr)) return false;
                    if (NextStr != "" && !Is_L(NextStr) && !IsOperand(NextStr) && !IsFunc(NextStr)) return false;
                    if (NextStr == "") return false;
                }
                if (IsFunc(Str))
                {
                    // A function name must be followed directly by "(", so "SIN A" and a trailing
                    // "SIN" both fail.
                    if (i > 0 && !IsOP(PrevStr) && !Is_L(PrevStr) && !IsComma(PrevStr)) return false;
                    if (NextStr != "" && !Is_L(NextStr)) return false;
                    if (NextStr == "") return false;
                }
                if (IsComma(Str))
                {
                    // A comma is allowed only while at least one "(" is open, and it must sit
                    // between two values.
                    if (i == 0 || (LCnt <= RCnt)) return false;
                    if (!IsOperand(PrevStr) && !Is_R(PrevStr)) return false;
                    if (NextStr != "" && !IsOperand(NextStr) && !IsFunc(NextStr) && !Is_L(NextStr)) return false;
                    if (NextStr == "") return false;
                }
                PrevStr = Str;
            }
            // Parentheses must be balanced in total. For example, "(A+B" ends with LCnt 1 and RCnt
            // 0 and fails.
            if (LCnt != RCnt) return false;
            return true;
        }

        /// <summary>
        /// For each function token, this scans forward to the point where its parentheses balance
        /// and counts the commas at depth one. Single-argument functions may have no such comma,
        /// POW must have exactly one, and HI and LO must have between one and nine, which means 2
        /// to 10 arguments.
        /// </summary>
        private bool Check_Func_Syntax(List<string> pInfix, ref int Error)
        {
            int i, j, Cnt = pInfix.Count;
            int Func, LCnt, RCnt, Comma;
            string Str;

            for (i = 0; i < Cnt; i++)
            {
                Str = pInfix[i];
                Func = GetFuncCode(Str);
                switch (Func)
                {
                    case FN_SIN:
                    case FN_COS:
                    case FN_EXP:
                    case FN_SQRT:
                    case FN_LN:
                    case FN_LOG:
                    case FN_ABS:
                    case FN_ROUND:
                    case FN_INV:
                    case FN_TG:
                    case FN_CTG:
                    case FN_ASIN:
                    case FN_ACOS:
                    case FN_ATG:
                        LCnt = 0; RCnt = 0;
                        for (j = i + 1; j < Cnt; j++)
                        {
                            Error = j;
                            Str = pInfix[j];
                            if (Is_L(Str)) LCnt++;
                            else if (Is_R(Str)) RCnt++;
                            else if ((LCnt - RCnt) < 2 && IsComma(Str)) return false;
                            if (LCnt > 0 && RCnt > 0 && LCnt == RCnt) break;
                        }
                        if (LCnt != RCnt) return false;
                        break;
                    case FN_POW:
                    case FN_HI:
                    case FN_LO:
                        LCnt = 0; RCnt = 0; Comma = 0;
                        for (j = i + 1; j < Cnt; j++)
                        {
                            Error = j;
                            Str = pInfix[j];
                            if (Is_L(Str)) LCnt++;
                            else if (Is_R(Str)) RCnt++;
                            else if ((LCnt - RCnt) == 1 && IsComma(Str)) Comma++;
                            if (LCnt > 0 && RCnt > 0 && LCnt == RCnt) break;
                        }
                        if (LCnt != RCnt) return false;
                        if (Func == FN_POW && Comma != 1) return false;
                        if (Func == FN_HI || Func == FN_LO)
                        {
                            if (Comma < 1 || Comma > 9) return false;
                        }
                        break;
                    default: break;
                }
            }
            return true;
        }

        /// <summary>
        /// This is an operator-stack conversion. Operands go straight to the output, while
        /// operators, "(", functions and commas are stacked until priority or a ")" releases them.
        /// For example, "A+B*2" becomes A B 2 * +.
        /// </summary>
        private void InfixToPostfix(List<string> pInfix, List<string> pPostfix)
        {
            int i, Cnt = pInfix.Count;
            int j;
            string Str, TopStr = "", IX;
            string Str0 = "";

            pPostfix.Clear();
            OpStack.Clear();
            m_OPComma.Clear();
            for (i = 0; i < Cnt; i++)
            {
                Str = pInfix[i];
                if (IsOperand(Str)) pPostfix.Add(Str);
                else
                {
                    while (OpStack.Count > 0)
                    {
                        j = OpStack.Count - 1;
                        TopStr = OpStack[j];
                        // Only arithmetic operators are popped here. A "(", function or comma on
                        // top of the stack stops the loop, which keeps operators inside a call or
                        // group from escaping it.
                        if (IsOP(TopStr) && IsOP(Str) && GetPriority(Str) <= GetPriority(TopStr))
                        {
                            pPostfix.Add(TopStr);
                            OpStack.RemoveAt(j);
                        }
                        else
                        {
                            break;
                        }
                    }
                    // ")" is never stacked. It is handled only by the block below.
                    if (!Is_R(Str)) OpStack.Add(Str);
                }
                // Operators, commas and "(" are popped until the enclosing group ends. If that "("
                // belongs to a function, popping continues so the function is emitted right after
                // its arguments. For example, "HI(A,B,C)" emits A B C HI and records 2 commas.
                if (Is_R(Str))
                {
                    int CommaCnt = 0;
                    while (OpStack.Count > 0)
                    {
                        j = OpStack.Count - 1;
                        IX = OpStack[j];
                        OpStack.RemoveAt(j);
                        if (IsFunc(IX) || IsOP(IX))
                        {
                            pPostfix.Add(IX);
                            if (IsFunc(IX))
                            {
                                break;
                            }
                        }
                        else if (Is_L(IX))
                        {
                            // A "(" that has a function under it does not stop the loop, so the
                            // next pop takes the function, emits it and breaks. A plain "(" ends
                            // the group.
                            if (OpStack.Count > 0)
                            {
                                j = OpStack.Count - 1;
                                Str0 = OpStack[j];
                                if (!IsFunc(Str0))
                                {
                                    break;
                                }
                            }
                        }

                        if (IsComma(IX)) CommaCnt++;
                    }
                    // Only calls containing commas record a count. POW also records one here,
                    // which GetOPCode drops again.
                    if (CommaCnt > 0) m_OPComma.Add(CommaCnt);
                }
            }
            // Operators that are still stacked at the end are emitted, most recently pushed first.
            while (OpStack.Count > 0)
            {
                j = OpStack.Count - 1;
                IX = OpStack[j];
                OpStack.RemoveAt(j);
                pPostfix.Add(IX);
            }
        }

        /// <summary>
        /// Each operator in the postfix list becomes one step that takes its operands from
        /// m_VStack, and its own result is then pushed as a reference to that step. For example, A
        /// B 2 * + gives step 0 = MUL(B,2) and step 1 = ADD(A, step 0). The last step holds the
        /// value of the whole expression.
        /// </summary>
        private void PostfixToOperate(List<string> pPostfix, List<TOperate> Operate)
        {
            m_VStack.Clear();
            Operate.Clear();
            TOperate Func = null;
            int i,  Cnt = pPostfix.Count;
            int OpCnt = 0;
            string str = "";

            for (i = 0; i < Cnt; i++)
            {
                str = pPostfix[i];
                if (IsOP(str) || IsFunc(str)) OpCnt++;
            }

            // 가령 "100"과 같이 연산자가 없이 숫자만 있을 경우 OpCnt가 0이 되므로
            if (OpCnt == 0) OpCnt = 1;

            int n = 0;
            for (i = 0; i < Cnt; i++)
            {
                str = pPostfix[i];
                if (IsOperand(str)) m_VStack.Add(StrToOperand(str));
                else
                {
                    int j;
                    int OpndCnt = 0;
                    int OpCode = GetOPCode(str, ref OpndCnt);
                    Func = new TOperate();
                    Func.m_Cnt = (byte)OpndCnt;
                    Func.m_OP = (byte)OpCode;
                    Operate.Add(Func);
                    for (j = 0; j < OpndCnt; j++)
                    {
                        int x = m_VStack.Count - 1;
                        Func.m_Operand.Add(m_VStack[x]);
                        m_VStack.RemoveAt(x);
                    }
                    // The operands are popped last-first, so reversing restores their written
                    // order. That order matters for "-", "/", "%", "^" and POW.
                    Func.m_Operand.Reverse();

                    TOperand VPtr = new TOperand();
                    VPtr.m_Type = TYP_OPERATE;
                    // n equals the index this step just received in Operate, because steps are
                    // appended in the same order that n counts.
                    VPtr.m_Idx = n;
                    m_VStack.Add(VPtr);
                    n++;
                }
            }
            // An expression with no operator, such as "A" or "100", still gets one OP_NONE step,
            // so Calculate has something to evaluate.
            if (n == 0 && m_VStack.Count > 0)
            {
                Func = new TOperate();
                Func.m_Cnt = 1;
                Func.m_OP = OP_NONE;
                Func.m_Operand.Add(m_VStack[0]);
                Operate.Add(Func);
            }
        }

        /// <summary>
        /// The swap happens only when the expression text changed since the last swap. The list
        /// that was live becomes m_Cfg and is cleared by the next compile.
        /// </summary>
        public void ChangeOperate()
        {
            if (!m_ExprChg) return;
            m_ExprChg = false;

            List<TOperate> Temp = m_RT;
            m_RT = m_Cfg;
            m_Cfg = Temp;
        }

        /// <summary>
        /// Steps run in compile order, so every step's operands are ready before it runs. The
        /// returned value is the last step's result, or ErrVal if any step failed, and that value
        /// is also written to pTag. With an empty m_RT, 0 is returned and written.
        /// </summary>
        public double Calculate()
        {
            int i, Cnt;
            double OpValue = 0;

            Cnt = m_RT.Count;
            for (i = 0; i < Cnt; i++)
            {
                OpValue = DoOperate(m_RT[i]);
                if (OpValue >= ErrVal) break;
            }
            if( pTag != null ) pTag.ValueDouble = OpValue;
            return OpValue;
        }

        /// <summary>
        /// Each value's decimal exponent is taken, and the product's magnitude is compared with
        /// 1.7·10^308. Because v1 and v2 come out as ±1, dRes is about the product divided by
        /// 10^308. For example, 1e200 and 1e110 give dRes = 10^2 = 100, which means error, while 2
        /// and 3 give about 6e-308, which passes.
        /// </summary>
        private bool IsErrVal(double V1, double V2)
        {
            if (V1 != 0 && V2 != 0)
            {
                double n, n1, n2;
                n1 = Math.Log10(Math.Abs(V1));		// V1 10's exponent
                n2 = Math.Log10(Math.Abs(V2));		// V2 10's exponent
                n = n1 + n2;		// value will be exponent of result
                double v1, v2;
                v1 = V1 / Math.Pow(10, n1);	// value of V1 
                v2 = V2 / Math.Pow(10, n2);	// value of V2 
                double dRes = v1 * v2 * Math.Pow(10, n - ErrExp);
                if (dRes >= 1.7 || dRes <= -1.7) return true;
            }
            return false;
        }

        /// <summary>
        /// All m_Cnt operands are scanned, starting again at index 0. Any operand at or above
        /// ErrVal makes the whole result ErrVal. For example, HI(3,7,5) returns 7.
        /// </summary>
        private double GetHi(TOperate Ptr)
        {
            double Max = GetOperand(Ptr.m_Operand[0]);
            double V;

            for (int i = 0; i < Ptr.m_Cnt; i++)
            {
                V = GetOperand(Ptr.m_Operand[i]);
                if (Max >= ErrVal || V >= ErrVal) return ErrVal;
                if (Max < V) Max = V;
            }

            return Max;
        }

        /// <summary>
        /// This mirrors GetHi, keeping the smallest operand instead. For example, LO(3,7,5) returns
        /// 3.
        /// </summary>
        private double GetLo(TOperate Ptr)
        {
            double Min = GetOperand(Ptr.m_Operand[0]);
            double V;

            for (int i = 0; i < Ptr.m_Cnt; i++)
            {
                V = GetOperand(Ptr.m_Operand[i]);
                if (Min >= ErrVal || V >= ErrVal) return ErrVal;
                if (Min > V) Min = V;
            }

            return Min;
        }

        /// <summary>
        /// This evaluates one step, stores the value in Ptr.m_Result for later steps to read, and
        /// returns it. Unary steps get OpdVal2 = 0. An error anywhere becomes ErrVal instead of an
        /// exception.
        /// </summary>
        private double DoOperate(TOperate Ptr)
        {
            double OpdVal1 = GetOperand(Ptr.m_Operand[0]);
            double OpdVal2;
            if (Ptr.m_Cnt > 1) OpdVal2 = GetOperand(Ptr.m_Operand[1]);
            else OpdVal2 = 0;
            double n, n1;

            // An error in an earlier step or in a tag value carries through every step that
            // depends on it.
            if (OpdVal1 >= ErrVal || OpdVal2 >= ErrVal) return ErrVal;

            switch (Ptr.m_OP)
            {
                case OP_NONE: Ptr.m_Result = OpdVal1; break;
                case OP_ADD: Ptr.m_Result = OpdVal1 + OpdVal2; break;
                case OP_SUB: Ptr.m_Result = OpdVal1 - OpdVal2; break;
                case OP_MUL:
                    if (IsErrVal(OpdVal1, OpdVal2)) Ptr.m_Result = ErrVal;
                    else Ptr.m_Result = OpdVal1 * OpdVal2;
                    break;
                case OP_DIV:
                    if (OpdVal2 == 0) Ptr.m_Result = ErrVal;
                    else Ptr.m_Result = OpdVal1 / OpdVal2;
                    break;
                case OP_MOD:
                    if (OpdVal2 == 0) Ptr.m_Result = ErrVal;
                    else Ptr.m_Result = OpdVal1 % OpdVal2;
                    break;
                case FN_SIN: Ptr.m_Result = Math.Sin(OpdVal1); break;
                case FN_COS: Ptr.m_Result = Math.Cos(OpdVal1); break;
                case FN_EXP: Ptr.m_Result = Math.Exp(OpdVal1); break;
                case FN_SQRT:
                    if (OpdVal1 < 0) Ptr.m_Result = ErrVal; else Ptr.m_Result = Math.Sqrt(OpdVal1);
                    break;
                case FN_LN:
                    if (OpdVal1 <= 0) Ptr.m_Result = ErrVal; else Ptr.m_Result = Math.Log(OpdVal1);
                    break;
                case FN_LOG:
                    if (OpdVal1 <= 0) Ptr.m_Result = ErrVal; else Ptr.m_Result = Math.Log10(OpdVal1);
                    break;
                case FN_ABS: Ptr.m_Result = Math.Abs(OpdVal1); break;
                case OP_POW:
                case FN_POW:
                    // As a pre-check, this computes base·10^(exponent−309) and treats magnitudes
                    // of 1.7 or more as an error. For example, POW(10,309) gives 10·10^0 = 10,
                    // which is an error. POW(2,10) gives 2·10^-299, so 1024 is computed.
                    n = (double)(OpdVal2 - ErrExp);
                    n1 = OpdVal1 * Math.Pow(10, n - 1);
                    if (n1 >= 1.7 || n1 <= -1.7) Ptr.m_Result = ErrVal;
                    else Ptr.m_Result = Math.Pow(OpdVal1, OpdVal2);
                    break;
                case FN_ROUND: Ptr.m_Result = Math.Round(OpdVal1); break;
                case FN_HI: Ptr.m_Result = GetHi(Ptr); break;
                case FN_LO: Ptr.m_Result = GetLo(Ptr); break;
                case FN_INV:
                    if (OpdVal1 == 0) Ptr.m_Result = ErrVal; else Ptr.m_Result = 1 / OpdVal1;
                    break;
                case FN_TG:
                    // Only an exact match with Math.PI/2 is trapped. Any other argument goes to
                    // Math.Tan.
                    if (OpdVal1 == (Math.PI / 2)) Ptr.m_Result = ErrVal;
                    else Ptr.m_Result = Math.Tan(OpdVal1);
                    break;
                case FN_CTG:
                    if (OpdVal1 == 0) Ptr.m_Result = ErrVal;
                    else Ptr.m_Result = 1 / Math.Tan(OpdVal1);
                    break;
                case FN_ASIN:
                    if (OpdVal1 > 1.0 || OpdVal1 < -1.0) Ptr.m_Result = ErrVal;
                    else Ptr.m_Result = Math.Asin(OpdVal1);
                    break;
                case FN_ACOS:
                    if (OpdVal1 > 1.0 || OpdVal1 < -1.0) Ptr.m_Result = ErrVal;
                    else Ptr.m_Result = Math.Acos(OpdVal1);
                    break;
                case FN_ATG:
                    Ptr.m_Result = Math.Atan(OpdVal1);
                    break;
            }
            // This also catches a result of +∞, for example from Math.Exp(1000), because +∞ is at
            // least ErrVal.
            if (Ptr.m_Result >= ErrVal) return ErrVal;
            return Ptr.m_Result;
        }
    }

    /// <summary>
    /// m_OP holds an OP_ or FN_ code, and m_Cnt holds the number of entries in m_Operand. m_Result
    /// keeps the value from the latest Calculate pass so that later steps can read it.
    /// </summary>
    public class TOperate
    {
        public byte m_OP = 0;
        public byte m_Cnt = 0;
        public List<TOperand> m_Operand = new List<TOperand>();
        public double m_Result = 0;

        public TOperate()
        {
        }
    }

    /// <summary>
    /// Which field is used depends on m_Type: m_Value for TYP_VALUE, m_Idx for TYP_OPERATE and
    /// m_Ptr for TYP_TAG.
    /// </summary>
    public class TOperand
    {
        public byte m_Type = 0;
        public double m_Value = 0;
        public int m_Idx = 0;
        public TTagPtr m_Ptr = null;

        public TOperand()
        {
        }
    }

    /// <summary>
    /// This resolves a tag name once, when the expression is compiled. After that, each evaluation
    /// reads ValueDouble from the stored TagData object directly.
    /// </summary>
    public class TTagPtr
    {
        public string m_TagName = "";
        public int m_TagIdx = -1;
        public TagData m_TagPtr = null;

        public TTagPtr(string Name)
        {
            m_TagName = Name;
            // If the global tag list is null, m_TagIdx stays -1 and m_TagPtr stays null.
            if (DataStore.GlobalFunctions.Tags != null)
            {
                m_TagIdx = ControlsLib.GlobalFunctions.GetTagIndex(m_TagName, true);
                m_TagPtr = DataStore.GlobalFunctions.Tags[m_TagIdx];
            }
        }
    }
}
