/*
 * Stores per-channel calibration points in memory, turns them into a linear slope and intercept,
 * and saves or loads the header data as XML in a calibration folder. The constructor creates the
 * folder. GetChannelData filters the shared CalibrationInfo list by channel, and
 * GetCalibrationValues fits its line from that filtered list. Save and Load both use one lazily
 * built XmlSerializer keyed to CalibrationInfo's runtime type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Talrenix.Cfm.Library;

namespace Talrenix.Cfm.Calibration
{
    public class Calibrate
    {
        public string DirPath { get; set; }

        /// <summary>
        /// Cached serializer; built on first use of Serializer and reused afterwards.
        /// </summary>
        private XmlSerializer _xsl = null;
        private XmlSerializer Serializer
        {
            get
            {
                if (_xsl == null)
                {
                    // The type comes from the current CalibrationInfo instance, so CalibrationInfo
                    // must be non-null on first access, and the type is fixed from then on.
                    _xsl = new XmlSerializer(CalibrationInfo.GetType());
                }
                return _xsl;
            }
        }

        public Information CalibrationInfo { get; set; }

        public Calibrate()
        {
            CalibrationInfo = new Information();
            // The folder sits under CfmRegistry.DirPath and is created here if absent, so later
            // file listing under DirPath has a directory to read.
            DirPath = Path.Combine(CfmRegistry.DirPath, "calibration");

            if (!Directory.Exists(DirPath))
            {
                Directory.CreateDirectory(DirPath);
            }
        }

        /// <summary>
        /// Returns false with slope and intercept left at zero when the channel has no entries or
        /// its first and last CfmPeak are equal.
        /// </summary>
        public bool GetCalibrationValues(int channelNumber, out double slope, out double intercept)
        {
            slope = 0;
            intercept = 0;
            List<Information.CalibrationData> dataList = GetChannelData(channelNumber);

            try
            {
                int listAllCount = dataList.Count;

                if (listAllCount > 0)   // 2P = 4data, 3P = 6data, 4P = 8data
                {
                    // Picks the entry used for the intercept: 4 entries give index 2, and 5
                    // entries give 2 + 1 = 3.
                    int listIdx = listAllCount / 2;

                    if (listAllCount % 2 > 0)
                    {
                        listIdx += 1;
                    }

                    double y2y1Diff = dataList[listAllCount - 1].DevPeak - dataList[0].DevPeak;    // sensor2(zero cfm) - sensor1(low cfm)
                    double x2x1Diff = dataList[listAllCount - 1].CfmPeak - dataList[0].CfmPeak;    // sensor2(zero cfm) - sensor1(low cfm)

                    if (x2x1Diff == 0)
                    {
                        return false;
                    }

                    // Slope comes from the first and last entries only. For example, first (Cfm
                    // 10, Dev 20) and last (Cfm 30, Dev 60) give 40 / 20 = 2, and an entry at
                    // listIdx with (Cfm 20, Dev 45) then gives intercept 45 - 20 * 2 = 5.
                    slope = y2y1Diff / x2x1Diff;
                    intercept = dataList[listIdx].DevPeak - dataList[listIdx].CfmPeak * slope;

                    return true;
                }
            }
            catch (Exception)
            {
                throw;
            }

            return false;
        }

        /// <summary>
        /// Uses the same null-skipping channel filter as GetChannelData, so the two results agree
        /// in count.
        /// </summary>
        public int GetDataCount(int channelNumber)
        {
            List<Information.CalibrationData> dataList = new List<Information.CalibrationData>();

            foreach (var calibData in CalibrationInfo.CalibrationDataList)
            {
                if (calibData != null && calibData.Channel == channelNumber)
                {
                    dataList.Add(calibData);
                }
            }

            return dataList.Count;
        }

        /// <summary>
        /// Returns a new list holding references to the shared entries, so changes to an entry show
        /// up in CalibrationInfo.
        /// </summary>
        public List<Information.CalibrationData> GetChannelData(int channelNumber)
        {
            List<Information.CalibrationData> dataList = new List<Information.CalibrationData>();

            foreach (var calibData in CalibrationInfo.CalibrationDataList)
            {
                if (calibData != null && calibData.Channel == channelNumber)
                {
                    dataList.Add(calibData);
                }
            }

            return dataList;
        }

        /// <summary>
        /// Save to xml file
        /// </summary>
        public bool Save(string dataPath)
        {
            bool res = false;
            // Indented output, with newlines inside values written as character entities so they
            // survive a later read.
            var settings = new XmlWriterSettings();
            settings.NewLineHandling = NewLineHandling.Entitize;
            settings.Indent = true;
            using (var xw = XmlWriter.Create(dataPath, settings))
            {
                Serializer.Serialize(xw, CalibrationInfo);
                xw.Flush();
                // Reached only when serialization completes; failures from creating or writing the
                // file propagate as exceptions.
                res = true;
            }

            return res;
        }

        /// <summary>
        /// The result goes to calObj for the caller to cast, and CalibrationInfo is not replaced. A
        /// null or empty path, or a missing file, yields false.
        /// </summary>
        public bool Load(string dataPath, out object calObj)
        {
            calObj = null;
            bool res = false;

            if (!string.IsNullOrEmpty(dataPath) && File.Exists(dataPath))
            {
                using (FileStream fs = new FileStream(dataPath, FileMode.Open, FileAccess.Read))
                {
                    var readerSettings = new XmlReaderSettings();
                    // DTDs are rejected and no external resolver is used while reading the file.
                    readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                    readerSettings.XmlResolver = null;
                    using (var xr = XmlReader.Create(fs, readerSettings))
                    {
                        calObj = Serializer.Deserialize(xr);
                    }
                    // Close the file
                    fs.Close();
                    res = true;
                }
            }

            return res;
        }

        public bool GetAllXmlFiles(ref string[] files)
        {
            return GetAllXmlFiles(DirPath, ref files);
        }

        /// <summary>
        /// Lists only top-level *.xml files in path. On any exception it returns false and leaves
        /// files as it was.
        /// </summary>
        public bool GetAllXmlFiles(string path, ref string[] files)
        {
            try
            {
                files = Directory.GetFiles(path, "*.xml");

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        #region Information

        [XmlRoot]
        public class Information
        {
            /// <summary>
            /// Excluded from XML, so Save writes only the header properties below, and Load does
            /// not restore the point list.
            /// </summary>
            [XmlIgnore]
            public List<CalibrationData> CalibrationDataList { get; set; }

            public string CfmSerialNo { get; set; }

            public float CalibrationLimit { get; set; }

            public string CompanyName { get; set; }

            public string CompanyAddress { get; set; }

            public string SensorPartNo1 { get; set; }

            public string SensSerialNo1 { get; set; }

            public string SensorPartNo2 { get; set; }

            public string SensSerialNo2 { get; set; }

            public string DevMake { get; set; }

            public string DevModel { get; set; }

            public string DevSerialNo { get; set; }

            public string DevDateCode { get; set; }

            public DateTime LastCalibDate1 { get; set; }

            public DateTime LastCalibDate2 { get; set; }

            public bool IsCalibComplete1 { get; set; }

            public bool IsCalibComplete2 { get; set; }

            public Information()
            {
                IsCalibComplete1 = false;
                IsCalibComplete2 = false;

                // Eight default entries with Channel 0 and zero peaks. GetChannelData(0) therefore
                // returns all eight, and GetCalibrationValues(0) returns false because their
                // CfmPeak difference is zero.
                CalibrationDataList = new List<CalibrationData>(8);

                for (int i = 0; i < 8; i++)
                {
                    CalibrationDataList.Add(new CalibrationData());
                }
            }

            public class CalibrationData
            {
                [XmlIgnore]
                public int Channel { get; set; }

                [XmlIgnore]
                public float CfmPeak { get; set; }

                [XmlIgnore]
                public float DevPeak { get; set; }
            }
        }

        #endregion Information
    }
}
