/*
 * Writes a text fixed at construction to a file through the LogObj base, which passes the target
 * path to the DoWrite override.
 */
using System;
using Sylenix.Utils;
using System.IO;

namespace qualaRen
{
    public class CustomLogObj : LogObj
    {
        String mOutText;

        public CustomLogObj(String relFilePath, String outText) : base(relFilePath)
        {
            mOutText = outText;
        }

        ~CustomLogObj()
        {
        }

        public override void DoWrite(string fileToWrite)
        {
            // Opening a StreamWriter with only a path replaces any existing file content, and the
            // using block flushes and closes the file after the write.
            using (StreamWriter writer = new StreamWriter(fileToWrite))
            {
                writer.Write(mOutText);
            }
        }
    }
}
