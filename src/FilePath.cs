/*
 * Builds and reads the folder and file paths where video recordings are stored, in the layout
 * root\area\device\year\month\day\ followed by a time-stamped file name. The public Get*Path
 * methods join the same private pieces: the area and device prefix, the zero-padded date folders,
 * and an hour-minute-second-millisecond name. The two listing methods look on disk for what exists
 * under that layout. They return the day folders of a month, or the timestamps parsed back out of
 * video file names in a day folder. The class keeps no state.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace VideoFile
{
    public static class FilePath
    {
        private static string RootAreaDevicePath(string root, string area, string device)
        {
            // The result always ends with a backslash, so the date folders can be appended
            // directly.
            return root + "\\" + area + "\\" + device + "\\";
        }

        /// <summary>
        /// For 2014-08-20 this gives "2014\08\20\". Month and day are padded to two digits, and the
        /// parser below expects that layout.
        /// </summary>
        private static string DatePath(DateTime DT)
        {
            return string.Format("{0}\\{1:D2}\\{2:D2}\\", DT.Year, DT.Month, DT.Day);
        }

        private static string YearMonthPath(DateTime DT)
        {
            // Gives the month-level folder with the same padding as DatePath, for example
            // "2014\08\" for August 2014. GetYearMonthPathDate lists the day folders beneath it.
            return string.Format("{0}\\{1:D2}\\", DT.Year, DT.Month);
        }

        private static string TimeString(DateTime DT)
        {
            // Uses the 24-hour clock, with '-' between the fields so DatePathTimeFile can split
            // them apart again. For example, 21:00:10.000 becomes "21-00-10-000".
            return DT.ToString("HH-mm-ss-fff");
        }

        private static DateTime DatePathTimeFile(string path)
        {
            // Reads a date and time back from a path by counting parts from the end, so separators
            // inside the root, area or device do not matter. For "D:\Data\Park A\Device
            // A\2014\08\20\21-00-10-000.264", the last part is the extension "264". Before it come
            // "000" (ms), "10" (s), "00" (min), "21" (h), "20" (day), "08" (month) and "2014"
            // (year).
            string[] splitS = path.Split('\\', '/', '.', '-');
            // Eight parts are needed, the seven date and time fields plus the extension. A shorter
            // path throws here, and a non-numeric part makes int.Parse throw.
            if (splitS.Length < 8)
                throw new ApplicationException("Path error!|DatePathTimeFile");
            int milliseconds = int.Parse(splitS[splitS.Length - 2]);
            int seconds = int.Parse(splitS[splitS.Length - 3]);
            int minute = int.Parse(splitS[splitS.Length - 4]);
            int hours = int.Parse(splitS[splitS.Length - 5]);
            int days = int.Parse(splitS[splitS.Length - 6]);
            int month = int.Parse(splitS[splitS.Length - 7]);
            int years = int.Parse(splitS[splitS.Length - 8]);

            return new DateTime(years, month, days, hours, minute, seconds, milliseconds);
        }

        /// <summary>
        /// 根据指定参数产生文件夹路径
        /// </summary>
        /// <param name="root">视频文件存放的最外层的文件夹，比如"D:\\VideoFile\\Data"</param>
        /// <param name="area">摄像机所处在的区域，比如"Park A"</param>
        /// <param name="device">摄像机的名称，比如"Device A"</param>
        /// <param name="time">时间</param>
        /// <returns></returns>
        public static string GetDatePath(string root, string area, string device, DateTime time)
        {
            return RootAreaDevicePath(root, area, device) + DatePath(time);
        }

        /// <summary>
        /// 根据指定参数产生文件夹路径
        /// </summary>
        /// <param name="root">视频文件存放的最外层的文件夹，比如"D:\\VideoFile\\Data"</param>
        /// <param name="area">摄像机所处在的区域，比如"Park A"</param>
        /// <param name="device">摄像机的名称，比如"Device A"</param>
        /// <param name="time">时间</param>
        /// <returns></returns>
        public static string GetDateTimePath(string root, string area, string device, DateTime time)
        {
            // The time string is appended with no separator or extension, giving for example
            // "...\2014\08\20\21-00-10-000".
            return RootAreaDevicePath(root, area, device) + DatePath(time) + TimeString(time);
        }

        /// <summary>
        /// 根据指定参数产生文件夹路径以及视频文件名
        /// </summary>
        /// <param name="root">视频文件存放的最外层的文件夹，比如"D:\\VideoFile\\Data"</param>
        /// <param name="area">摄像机所处在的区域，比如"Park A"</param>
        /// <param name="device">摄像机的名称，比如"Device A"</param>
        /// <param name="time">时间</param>
        /// <param name="postfix">视频文件后缀，比如"264"/"dav"</param>
        /// <returns></returns>
        public static string GetDatePathTimeFile(string root, string area, string device, DateTime time, string postfix)
        {
            return RootAreaDevicePath(root, area, device) + DatePath(time) + TimeString(time) + "." + postfix;
        }

        /// <summary>
        /// 根据指定参数产生文件夹路径以及视频文件名
        /// </summary>
        /// <param name="root">视频文件存放的最外层的文件夹，比如"D:\\VideoFile\\Data"</param>
        /// <param name="area">摄像机所处在的区域，比如"Park A"</param>
        /// <param name="device">摄像机的名称，比如"Device A"</param>
        /// <param name="datetime"></param>
        /// <param name="time">时间</param>
        /// <param name="postfix">视频文件后缀，比如"264"/"dav"</param>
        /// <returns></returns>
        public static string GetDateTimePathTimeFile(string root, string area, string device, DateTime datetime, DateTime time, string postfix)
        {
            // The day folder comes from time, and the subfolder name from datetime. Inside it, the
            // file is named by time with the extension.
            return RootAreaDevicePath(root, area, device) + DatePath(time) + TimeString(datetime) + "\\" + TimeString(time) + "." + postfix;
        }

        /// <summary>
        /// 根据指定参数返回存放视频文件的日文件夹所对应的日期，文件夹名称比如是{"1","8","16"}
        /// </summary>
        /// <param name="root">视频文件存放的最外层的文件夹，比如"D:\\VideoFile\\Data"</param>
        /// <param name="area">摄像机所处在的区域，比如"Park A"</param>
        /// <param name="device">摄像机的名称，比如"Device A"</param>
        /// <param name="time">时间</param>
        /// <returns></returns>
        public static DateTime[] GetYearMonthPathDate(string root, string area, string device, DateTime time)
        {
            DirectoryInfo di = new DirectoryInfo(RootAreaDevicePath(root, area, device) + YearMonthPath(time));
            // A month that was never recorded gives an empty array, not an exception.
            if (!di.Exists)
                return new DateTime[] { };

            DirectoryInfo[] dis = di.GetDirectories();

            List<DateTime> dateTimes = new List<DateTime>();

            foreach (var item in dis)
            {
                // Every subfolder name must parse as an integer, otherwise int.Parse throws. Only
                // names from 1 to 31 are kept, and each one is turned into a date in the given
                // year and month.
                int days = int.Parse(item.Name);
                if (days > 0 && days < 32)
                    dateTimes.Add(new DateTime(time.Year, time.Month, days));
            }

            return dateTimes.ToArray();
        }

        /// <summary>
        /// 根据指定参数返回日文件夹内视频文件的时间，比如文件[2014.8.20-21/01/2014.8.20-21-00-00-000.264,2014.8.20-21/01/2014.8.20-21-00-10-000.264]都在21日文件夹内
        /// </summary>
        /// <param name="root">视频文件存放的最外层的文件夹，比如"D:\\VideoFile\\Data"</param>
        /// <param name="area">摄像机所处在的区域，比如"Park A"</param>
        /// <param name="device">摄像机的名称，比如"Device A"</param>
        /// <param name="postfix">视频文件后缀，比如"264"/"dav"</param>
        /// <param name="time">时间</param>
        /// <returns></returns>
        public static DateTime[] GetDatePathFileInfo(string root, string area, string device, string postfix, DateTime time)
        {
            DirectoryInfo di = new DirectoryInfo(RootAreaDevicePath(root, area, device) + DatePath(time));
            if (!di.Exists)
                return new DateTime[] { };

            // Only files directly in the day folder whose extension matches postfix are read.
            // Subfolders are not searched.
            FileInfo[] fis = di.GetFiles("*." + postfix);

            DateTime[] dateTimes = new DateTime[fis.Length];

            for (int i = 0; i < fis.Length; i++)
			{
                // Each timestamp is parsed from the file's full path, so every matching file must
                // follow the TimeString naming. One that does not makes DatePathTimeFile throw.
                dateTimes[i] = DatePathTimeFile(fis[i].FullName);
			}


            return dateTimes;
        }
    }
}
