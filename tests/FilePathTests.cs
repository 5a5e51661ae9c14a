/*
 * Tests how FilePath builds storage paths and lists what exists under them. One test compares the
 * built strings for a fixed time against literal paths. The other two create folders or empty
 * files under a fresh temp root and check which dates or capture times the listing methods return.
 * Every test gets its own root, which is deleted afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace VideoFile.Tests
{
    public class FilePathTests : IDisposable
    {
        private const string Area = "Park A";
        private const string Device = "Device A";
        private static readonly DateTime Time = new DateTime(2014, 8, 20, 21, 0, 10, 0);

        // A fresh root for each test; its GUID name holds '-', which the parser must not count.
        private readonly string root = Path.Combine(Path.GetTempPath(), "VideoFile-" + Guid.NewGuid());

        /// <summary>
        /// xUnit makes a new instance for each test and calls Dispose after it, so each root tree
        /// is removed recursively.
        /// </summary>
        public void Dispose()
        {
            // The builder test creates nothing on disk, so the root may not exist.
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        [Fact]
        public void BuildersGiveTheStorageLayout()
        {
            const string dataRoot = @"D:\VideoFile\Data";
            const string day = @"D:\VideoFile\Data\Park A\Device A\2014\08\20\";
            Assert.Equal(day, FilePath.GetDatePath(dataRoot, Area, Device, Time));
            Assert.Equal(day + "21-00-10-000", FilePath.GetDateTimePath(dataRoot, Area, Device, Time));
            Assert.Equal(day + "21-00-10-000.264", FilePath.GetDatePathTimeFile(dataRoot, Area, Device, Time, "264"));

            // The day folders come from the second time, the time folder from the first.
            DateTime folderTime = new DateTime(2014, 8, 19, 9, 5, 3, 7);
            // folderTime 09:05:03.007 gives the folder "09-05-03-007", while the day folders
            // 2014\08\20 come from Time.
            Assert.Equal(day + @"09-05-03-007\21-00-10-000.264",
                FilePath.GetDateTimePathTimeFile(dataRoot, Area, Device, folderTime, Time, "264"));
        }

        [Fact]
        public void MonthListsTheDaysWithAFolder()
        {
            // "40" is no valid day, so the listing is expected to skip it rather than return a
            // date.
            foreach (string name in new[] { "20", "21", "40" })
                Directory.CreateDirectory(root + @"\Park A\Device A\2014\08\" + name);

            DateTime[] days = FilePath.GetYearMonthPathDate(root, Area, Device, Time);

            Assert.Equal(new[] { new DateTime(2014, 8, 20), new DateTime(2014, 8, 21) }, days.OrderBy(d => d));
            // No September folder exists, and the result is expected to be empty rather than an
            // error.
            Assert.Empty(FilePath.GetYearMonthPathDate(root, Area, Device, Time.AddMonths(1)));
        }

        [Fact]
        public void DayListsTheCaptureTimesOfItsFiles()
        {
            // 10123 ms after 21:00:10.000 gives 21:00:20.123, so the file is named
            // "21-00-20-123.264".
            DateTime later = Time.AddMilliseconds(10123);
            Directory.CreateDirectory(FilePath.GetDatePath(root, Area, Device, Time));
            File.Create(FilePath.GetDatePathTimeFile(root, Area, Device, Time, "264")).Dispose();
            File.Create(FilePath.GetDatePathTimeFile(root, Area, Device, later, "264")).Dispose();
            // This file has the postfix "dav", so it must not appear in the "264" listing.
            File.Create(FilePath.GetDatePathTimeFile(root, Area, Device, Time.AddSeconds(1), "dav")).Dispose();

            DateTime[] times = FilePath.GetDatePathFileInfo(root, Area, Device, "264", Time);

            Assert.Equal(new[] { Time, later }, times.OrderBy(t => t));
            // No folder exists for the 21st, so nothing is listed.
            Assert.Empty(FilePath.GetDatePathFileInfo(root, Area, Device, "264", Time.AddDays(1)));
        }
    }
}
