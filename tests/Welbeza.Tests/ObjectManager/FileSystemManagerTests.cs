using System;
using System.IO;
using Welbeza.FileAccessLayer;
using Xunit;

namespace Welbeza.Tests.ObjectManager
{
    public class FileSystemManagerTests
    {
        static string FileSystemXml(string store, string source) =>
            "<FILESYSTEM MountPoint='" + store + "'><FILE Operation='CREATE'><NAME>brief.txt</NAME><PATH>" + source +
            "</PATH><FIELDNAME>BRIEF</FIELDNAME></FILE></FILESYSTEM>";

        [Fact]
        public void StoredFileFollowsCommitAndRollback()
        {
            string root = Path.Combine(Path.GetTempPath(), "om-fs-" + Guid.NewGuid().ToString("N"));
            string store = Path.Combine(root, "store");
            string source = Path.Combine(root, "brief.txt");
            Directory.CreateDirectory(root);
            File.WriteAllText(source, "v1");
            try
            {
                var fsm = new FileSystemManager(1, "T1", true, null);
                Assert.Null(fsm.ProcessFileSystem(42, "ENTITY", 7, FileSystemXml(store, source)));
                string stored = fsm.GetStoredFilePath("ENTITY", 42, "brief.txt");
                Assert.Equal("v1", File.ReadAllText(stored));
                Assert.Null(fsm.RollbackFileSystemOperations());
                Assert.False(File.Exists(stored));

                // A moved file leaves its source only once the transaction commits.
                fsm.MoveFiles = true;
                Assert.Null(fsm.ProcessFileSystem(42, "ENTITY", 7, FileSystemXml(store, source)));
                Assert.True(File.Exists(source));
                Assert.Null(fsm.CommitFileSystemOperations());
                Assert.True(File.Exists(stored));
                Assert.False(File.Exists(source));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void MissingSourceFileIsAnError()
        {
            var fsm = new FileSystemManager(1, "T1", true, null);
            OMError error = fsm.ProcessFileSystem(1, "ENTITY", 7, FileSystemXml(Path.GetTempPath(), "/no/such/file.txt"));
            Assert.NotNull(error);
            Assert.Equal(OMErrorCodes.OM_FAILED_EXTERNAL_SYSTEM, error.ErrorCode);
        }
    }
}
