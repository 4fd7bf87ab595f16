/*
 * Provides decimal rounding and digit-splitting helpers, plus a generic arithmetic layer.
 * Number<T> wraps a value and sends its operators and its static Sum, Difference, Compare,
 * Multiply and Divide calls to one ICalculator<T> per closed type T. GetCalculatorType picks that
 * calculator from private structs for int, long, float, double and string, and it is created
 * lazily by reflection. Implicit conversions let T and Number<T> stand in for each other, and the
 * operators rely on this. SummableListU<T> and Calculator.Sum build on Number<T>, so any other T
 * fails with InvalidCastException on its first arithmetic.
 */
using System;
using System.Collections.Generic;

namespace landaRex
{
    public class MathUtil
    {
        /// <summary>
        /// This function rounds up a double value up to specified no of digits
        /// </summary>
        /// <param name="val"></param>
        /// <param name="numDigits"></param>
        /// <returns></returns>
        public static double Ceiling(double val, int numDigits)
        {
            // Scales the value so the wanted digits sit left of the decimal point. For val 1.231
            // and numDigits 2, fact is 100 and tmpVal is 123.1; Math.Ceiling lifts that to 124,
            // giving 1.24. The scaled value is cast to Int32, so it has to fit that range.
            int fact = (int)Math.Pow(10, numDigits);
            double tmpVal = val * fact;
            Int32 val1 = (int)Math.Ceiling(tmpVal);
            return val1 / (double)fact;
        }

        /// <summary>
        /// This function truncates a double value up to specified no of digits
        /// </summary>
        /// <param name="val"></param>
        /// <param name="numDigits"></param>
        /// <returns></returns>
        public static double Floor(double val, int numDigits)
        {
            // Uses the same scaling as Ceiling but rounds down: 1.239 with 2 digits becomes 123.9,
            // floored to 123, returning 1.23. For negative values Floor moves away from zero, so
            // -1.231 gives -1.24.
            int fact = (int)Math.Pow(10, numDigits);
            double tmpVal = val * fact;
            Int32 val1 = (int)Math.Floor(tmpVal);
            return (double)val1 / (double)fact;
        }
        
        /// <summary>
        /// This function is used to split a integer into a array of individual digits
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static int[] GetDigitsFromInteger(int val)
        {
            // Zero is handled on its own because Log10(0) is negative infinity. new int[1] holds
            // the single digit 0.
            if (val == 0)
                return new int[1];
            // Gets the digit count from the base-10 logarithm, which is defined only for positive
            // values. For 4075, Log10 is about 3.61, floored to 3, plus 1 gives 4.
            int numDigits = (int)Math.Floor(Math.Log10(val)) + 1;
            int[] retVal = new int[numDigits];

            int newVal = val;
            // Fills from the last slot backward, taking the lowest digit on each pass. 4075 puts
            // 5, 7, 0, 4 into slots 3 down to 0, so the result reads {4, 0, 7, 5}.
            for (int i = 0; i < numDigits; i++)
            {
                retVal[numDigits - i - 1] = newVal % 10;
                newVal = newVal / 10;
            }

            return retVal;
        }

        /// <summary>
        /// Static entry point for generic addition that needs no Number&lt;T&gt; values from the
        /// caller.
        /// </summary>
        public static class Calculator
        {
            public static T Sum<T>(T a, T b)
            {
                return Number<T>.Sum(a, b);
            }
        }

        /// <summary>
        /// Each calculator struct implements ICalculator&lt;T&gt; for one type. Number&lt;T&gt;
        /// creates them through Activator.CreateInstance, so they must work from their default
        /// state with no constructor arguments.
        /// </summary>
        private struct Int32Calculator : ICalculator<int>
        {
            public int Sum(int a, int b) { return a + b; }
            public int Difference(int a, int b) { return a - b; }
            /// <summary>
            /// Returns the raw difference; only its sign matters to the &gt; and &lt; operators
            /// that read it.
            /// </summary>
            public int Compare(int a, int b) { return Difference(a, b); }
            public int Multiply(int a, int b) { return a * b; }
            /// <summary>
            /// For int both interface Divide members have an int divisor, so this one method
            /// satisfies both.
            /// </summary>
            public int Divide(int a, int b) { return a / b; }
        }

        private struct Int64Calculator : ICalculator<long>
        {
            public long Sum(long a, long b) { return a + b; }
            public long Difference(long a, long b) { return a - b; }
            public int Compare(long a, long b) { return (a > b) ? 1 : (a < b ? -1 : 0); }
            public long Multiply(long a, long b) { return a * b; }
            public long Divide(long a, long b) { return a / b; }
            /// <summary>
            /// This extra overload serves ICalculator&lt;long&gt;.Divide(T, int), which Average
            /// uses to divide a sum by the element count.
            /// </summary>
            public long Divide(long a, int b) { return (a / b); }
        }

        private struct SingleCalculator : ICalculator<float>
        {
            public float Sum(float a, float b) { return a + b; }
            public float Difference(float a, float b) { return a - b; }
            public int Compare(float a, float b) { return (a > b) ? 1 : (a < b ? -1 : 0); }
            public float Multiply(float a, float b) { return a * b; }
            public float Divide(float a, float b) { return a / b; }
            public float Divide(float a, int b) { return (a / b); }
        }

        private struct DoubleCalculator : ICalculator<double>
        {
            public double Sum(double a, double b) { return a + b; }
            public double Difference(double a, double b) { return a - b; }
            public int Compare(double a, double b) { return (a > b) ? 1 : (a < b ? -1 : 0); }
            public double Multiply(double a, double b) { return a * b; }
            public double Divide(double a, double b) { return a / b; }
            public double Divide(double a, int b) { return (a / b); }
        }

        private struct StringCalculator : ICalculator<string>
        {
            public string Sum(string a, string b) { return a + b; }
            /// <summary>
            /// Keeps the prefix of a that is as long as b when b is shorter: "hello" minus "ab"
            /// gives "he". Otherwise the result is empty.
            /// </summary>
            public string Difference(string a, string b) { return (b.Length < a.Length) ? a.Substring(0, b.Length) : ""; }
            public int Compare(string a, string b) { return a.CompareTo(b); }

            //pads two strings to equal length, turns each character into its byte value
            //and multiplies them together, store the result at modulus 256 in succession.
            public string Multiply(string a, string b)
            {
                // Base case: two single characters map to one character, the product of their low
                // bytes taken modulo 256. The cast to byte keeps only the low eight bits of each
                // char.
                if (a.Length == 1 && b.Length == 1)
                    return ((char)((byte)(a[0]) * (byte)(b[0]) % 256)) + "";

                // Longer inputs are left-padded with spaces to equal length. Each character pair
                // is then multiplied through Number<string>'s * operator, which calls back into
                // this method with single-character strings and so hits the base case. For
                // example, "ab" times "c" pairs 'a' with ' ' and 'b' with 'c'.
                int length = Math.Max(a.Length, b.Length);
                while (a.Length < length) a = " " + a;
                while (b.Length < length) b = " " + b;
                string r = "";

                for (int i = 0; i < length; i++)
                {
                    Number<string> na = string.Format("{0}", a[i]); Number<string> nb = string.Format("{0}", b[i]);
                    r = r + (na * nb);
                }
                return r;
            }

            /// <summary>
            /// Nothing is computed for strings: both Divide overloads return a text expression such
            /// as "x / 3".
            /// </summary>
            public string Divide(string a, string b) { return string.Format("{0} / {1}", a, b); }
            public string Divide(string a, int b) { return string.Format("{0} / {1}", a, b); }
        }

        public class Number<T>
        {
            public Number(T value) { this.value = value; }

            private T value;


            /// <summary>
            /// Maps T to its calculator struct. Any other type throws InvalidCastException, which
            /// reaches the caller on the first use of Calculator.
            /// </summary>
            public static Type GetCalculatorType()
            {
                Type t = typeof(T);
                Type cType = null;
                if (t == typeof(int))
                    cType = typeof(Int32Calculator);
                else if (t == typeof(long))
                    cType = typeof(Int64Calculator);
                else if (t == typeof(float))
                    cType = typeof(SingleCalculator);
                else if (t == typeof(double))
                    cType = typeof(DoubleCalculator);
                else if (t == typeof(string))
                    cType = typeof(StringCalculator);
                else
                    throw new InvalidCastException(string.Format("Unsupported Type- Type {0} does not have a partner implementation of interface ICalculator<T> and cannot be used in generic arithmetic using type Number<T>",
                        t.Name));
                return cType;
            }
            //singleton
            static ICalculator<T> fCalculator;
            /// <summary>
            /// Static fields of a generic class exist once per closed type, so Number&lt;int&gt;
            /// and Number&lt;double&gt; each keep their own calculator, built the first time this
            /// getter runs.
            /// </summary>
            public static ICalculator<T> Calculator
            {
                get {
                    if (fCalculator == null)
                    {
                        Number<T>.MakeCalculator();
                    }
                    return fCalculator;
                }
            }

            /// <summary>
            /// The as cast stores null if the created object does not implement
            /// ICalculator&lt;T&gt; for this T. Every type accepted by GetCalculatorType maps to a
            /// matching struct.
            /// </summary>
            public static void MakeCalculator()
            {
                Type cType = Number<T>.GetCalculatorType();
                fCalculator = Activator.CreateInstance(cType) as ICalculator<T>;
            }
            
            public static T Sum(T a, T b) { return Calculator.Sum(a, b); }
            public static T Difference(T a, T b) { return Calculator.Difference(a, b); }
            public static int Compare(T a, T b) { return Calculator.Compare(a, b); }
            public static T Multiply(T a, T b) { return Calculator.Multiply(a, b); }
            public static T Divide(T a, T b) { return Calculator.Divide(a, b); }
            public static T Divide(T a, int b) { return Calculator.Divide(a, b); }

            /// <summary>
            /// These two conversions let the operators below pass Number&lt;T&gt; where the
            /// calculator expects T, and return T where Number&lt;T&gt; is declared.
            /// </summary>
            public static implicit operator T(Number<T> a) { return a.value; }
            public static implicit operator Number<T>(T a) { return new Number<T>(a); }
            
            public static Number<T> operator +(Number<T> a, Number<T> b)
            {
                return Calculator.Sum(a.value, b.value);
            }

            public static Number<T> operator -(Number<T> a, Number<T> b)
            {
                // Unlike +, which unwraps .value itself, this and the following operators pass
                // Number<T> directly and rely on the implicit conversion to T.
                return Calculator.Difference(a, b);
            }

            public static bool operator >(Number<T> a, Number<T> b)
            {
                return (Calculator.Compare(a, b) > 0);
            }

            public static bool operator <(Number<T> a, Number<T> b)
            {
                return (Calculator.Compare(a, b) < 0);
            }

            public static Number<T> operator *(Number<T> a, Number<T> b)
            {
                return Calculator.Multiply(a, b);
            }

            public static Number<T> operator /(Number<T> a, Number<T> b)
            {
                return Calculator.Divide(a, b);
            }

            public static Number<T> operator /(Number<T> a, int b)
            {
                return Calculator.Divide(a, b);
            }
        }

        /// <summary>
        /// Contract that every calculator struct fulfils. Divide(T, int) lets a value of any
        /// supported T be divided by an integer count.
        /// </summary>
        public interface ICalculator<T>
        {
            T Sum(T a, T b);
            T Difference(T a, T b);
            int Compare(T a, T b);
            T Multiply(T a, T b);
            T Divide(T a, T b);
            T Divide(T a, int b);
        }

        /// <summary>
        /// Summable List returns a list that is sumamble
        /// </summary>
        /// <typeparam name="T"></typeparam>
        public class SummableListU<T>: List<T>
        {
            /// <summary>
            /// Starts from the first element, or from default(T) when the list is empty. It
            /// replaces the current value only on a strictly smaller one, so among equal minimums
            /// the earliest is kept.
            /// </summary>
            public T Min() 
            {
                Number<T> retVal = new Number<T>(this.Count > 0 ? this[0] : default(T));
                foreach (T val in this)
                    retVal = (new Number<T>(val) < retVal) ? new Number<T>(val) : retVal;
                return retVal;
            }
            /// <summary>
            /// Mirror of Min using &gt;, so an empty list also yields default(T).
            /// </summary>
            public T Max() 
            {
                Number<T> retVal = new Number<T>(this.Count > 0 ? this[0] : default(T));
                foreach (T val in this)
                    retVal = (new Number<T>(val) > retVal) ? new Number<T>(val) : retVal;
                return retVal;
            }
            /// <summary>
            /// Accumulates from default(T): 0 for the numeric types and null for string, which
            /// string concatenation treats as empty.
            /// </summary>
            public T Sum()
            {
                Number<T> retVal = new Number<T>(default(T));
                foreach (T val in this)
                    retVal = retVal + new Number<T>(val);
                return retVal;
            }

            /// <summary>
            /// Divides the sum by Count through Divide(T, int). On an empty int or long list this
            /// throws DivideByZeroException, while float and double yield NaN.
            /// </summary>
            public T Average()
            {
                Number<T> retVal = new Number<T>(Sum());
                return retVal / this.Count;
            }
        }
    }
}
