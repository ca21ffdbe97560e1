/*
 * Stands in for the licensing library's licence file. It never accepts a key: TCode gives no trigger code
 * (0), and the file reports an unlicensed demo with no days left.
 */
using System;

namespace SKCLNET
{
    public class LFile : IDisposable
    {
        public string LFName { get; set; }

        public string LFPassword { get; set; }

        public int TCRegKey2Seed { get; set; }

        public int TCSeed { get; set; }

        public bool EZTrial { get; set; }

        public int CPCompNo
        {
            get { return 0; }
        }

        public int TCSessionCode
        {
            get { return 0; }
        }

        public string ExpireMode { get; set; }

        public string ExpireDateSoft { get; set; }

        public int FloatingUsersAllowed { get; set; }

        public bool IsDemo
        {
            get { return true; }
        }

        public int DaysLeft
        {
            get { return 0; }
        }

        /// <summary>
        /// Decodes registration keys into a trigger code: here always 0, no trigger, and sn is left as it is.
        /// </summary>
        public int TCode(int regKey1, int regKey2, int userCode1, int compNo, ref int sn)
        {
            return 0;
        }

        public void SuspendLayout()
        {
        }

        public void ResumeLayout(bool performLayout)
        {
        }

        public void LFClose()
        {
        }

        public void Dispose()
        {
        }
    }
}
