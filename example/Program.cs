using System;
using System.Globalization;

namespace VideoFile.Example
{
    /// <summary>
    /// Prints the four paths built for one time, then the days of that month that have a folder,
    /// then the capture times of that day's files. It only reads: it creates no files.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 5)
            {
                Console.Error.WriteLine("usage: ROOT AREA DEVICE \"yyyy-MM-dd HH:mm:ss.fff\" POSTFIX");
                return 1;
            }
            string root = args[0], area = args[1], device = args[2], postfix = args[4];
            DateTime time = DateTime.ParseExact(args[3], "yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);

            Console.WriteLine(FilePath.GetDatePath(root, area, device, time));
            Console.WriteLine(FilePath.GetDateTimePath(root, area, device, time));
            Console.WriteLine(FilePath.GetDatePathTimeFile(root, area, device, time, postfix));
            Console.WriteLine(FilePath.GetDateTimePathTimeFile(root, area, device, time, time, postfix));

            DateTime[] days = FilePath.GetYearMonthPathDate(root, area, device, time);
            Array.Sort(days);
            foreach (DateTime day in days)
                Console.WriteLine("day " + day.ToString("yyyy-MM-dd"));

            DateTime[] times = FilePath.GetDatePathFileInfo(root, area, device, postfix, time);
            Array.Sort(times);
            foreach (DateTime capture in times)
                Console.WriteLine("time " + capture.ToString("yyyy-MM-dd HH:mm:ss.fff"));
            return 0;
        }
    }
}
