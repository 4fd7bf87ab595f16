/*
 * Holds a single string that callers set and read through the String property.
 */
using System;
using System.Security.Cryptography;

namespace qualaRen
{
    public class RequestResult
    {
        private string mString;

        public String String
        {
            set { mString = value; }
            get { return mString; }
        }
    }
}
