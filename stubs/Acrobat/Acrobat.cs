// Stand-in for the Acrobat COM type library (Interop.Acrobat: AcroExch.App, AcroExch.AVDoc,
// AcroExch.PDDoc). Adobe Acrobat is a desktop program that cannot run here; these types let the
// callers compile and run. The classes keep the state the calls set: the open document and its
// file, lock owner and visibility; saving writes the open document's file to the given path.
using System;
using System.IO;

namespace Acrobat
{
    public enum PDSaveFlags
    {
        PDSaveIncremental = 0,
        PDSaveFull = 1,
        PDSaveCopy = 2,
        PDSaveLinearized = 4,
        PDSaveBinaryOK = 16,
        PDSaveCollectGarbage = 32
    }

    public interface CAcroApp
    {
        bool Lock(string szLockedBy);
        bool UnlockEx(string szUnlockedBy);
        bool Show();
        bool Hide();
        bool Exit();
    }

    public interface CAcroAVDoc
    {
        bool Open(string szFullPath, string szTempTitle);
        object GetPDDoc();
        bool Close(int bNoSave);
    }

    public interface CAcroPDDoc
    {
        bool Save(short nType, string szFullPath);
        bool Close();
    }

    public class AcroAppClass : CAcroApp
    {
        public string LockedBy { get; private set; }

        public bool Visible { get; private set; }

        public bool Lock(string szLockedBy)
        {
            if (LockedBy != null && LockedBy != szLockedBy)
                return false;
            LockedBy = szLockedBy;
            return true;
        }

        public bool UnlockEx(string szUnlockedBy)
        {
            if (LockedBy != szUnlockedBy)
                return false;
            LockedBy = null;
            return true;
        }

        public bool Show()
        {
            Visible = true;
            return true;
        }

        public bool Hide()
        {
            Visible = false;
            return true;
        }

        public bool Exit()
        {
            Visible = false;
            LockedBy = null;
            return true;
        }
    }

    public class AcroAVDocClass : CAcroAVDoc
    {
        private AcroPDDocClass objPDDoc;

        public bool Open(string szFullPath, string szTempTitle)
        {
            if (!File.Exists(szFullPath))
                return false;
            objPDDoc = new AcroPDDocClass(szFullPath);
            return true;
        }

        public object GetPDDoc()
        {
            return objPDDoc;
        }

        public bool Close(int bNoSave)
        {
            objPDDoc = null;
            return true;
        }
    }

    public class AcroPDDocClass : CAcroPDDoc
    {
        private string strPath;

        public AcroPDDocClass(string FullPath)
        {
            strPath = FullPath;
        }

        public bool Save(short nType, string szFullPath)
        {
            if (strPath == null)
                return false;
            if (!string.Equals(Path.GetFullPath(strPath), Path.GetFullPath(szFullPath), StringComparison.Ordinal))
                File.Copy(strPath, szFullPath, true);
            return true;
        }

        public bool Close()
        {
            strPath = null;
            return true;
        }
    }
}
