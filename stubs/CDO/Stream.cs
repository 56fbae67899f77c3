// Stand-in for ADODB.Stream and ADODB.SaveOptionsEnum of the ADO COM interop (adodb.dll), which no
// package registry serves. Holds text and saves it to a file.
using System.IO;
using System.Text;

namespace ADODB
{
    public enum SaveOptionsEnum
    {
        adSaveCreateNotExist = 1,
        adSaveCreateOverWrite = 2
    }

    public class Stream
    {
        private readonly StringBuilder m_Text = new StringBuilder();

        public void WriteText(string Data)
        {
            m_Text.Append(Data);
        }

        public void SaveToFile(string FileName, SaveOptionsEnum Options)
        {
            if (Options == SaveOptionsEnum.adSaveCreateNotExist && File.Exists(FileName))
            {
                throw new IOException("Write to file failed: " + FileName + " exists.");
            }
            File.WriteAllText(FileName, m_Text.ToString(), new UTF8Encoding(false));
        }
    }
}
