using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
namespace Nokia.Chi.Product.Selftest
{
    /// <summary>
    /// Selftest Result Class for internal use.
    /// </summary>
    public class ExtendedResult
    {
        private int _stID;
        private EnumSelfTestResultCode _stResult;
        private string _extResultText;
        private Array _extdData;

        /// <summary>
        /// self-test ID field
        /// </summary>
        public int selftestID
        {
            get { return _stID; }
            set { _stID = value; }
        }

        /// <summary>
        /// result field.
        /// </summary>
        public EnumSelfTestResultCode SelfTestResult
        {
            get { return _stResult; }
            set { _stResult = value; }
        }

        /// <summary>
        /// Extended result text field
        /// </summary>
        public string extendedResultText
        {
            get { return _extResultText; }
            set { _extResultText = value; }
        }

        /// <summary>
        /// Extended result data field
        /// </summary>
        public Array extendedResultData
        {
            get { return _extdData; }
            set { _extdData = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ExtendedResult()
        {
            _stID = 0;
            // A default result counts as not supported, which the report treats as not tested.
            _stResult = EnumSelfTestResultCode.eSelfTestResultCodeNotSupported;
            _extResultText = string.Empty;
            // An empty data array is set so that reading its Length or looping over it never meets
            // null.
            _extdData = new Array[0];
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stID">Self Test ID</param>
        /// <param name="stResult">Selftest result</param>
        public ExtendedResult(
            int stID,
            EnumSelfTestResultCode stResult)
        {
            _stID = stID;
            _stResult = stResult;
            _extResultText = string.Empty;
            _extdData = new Array[0];
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stID">Self Test ID</param>
        /// <param name="stResult">Selftest result</param>
        /// <param name="extResultText">Extended result text</param>
        public ExtendedResult(
            int stID,
            EnumSelfTestResultCode stResult,
            string extResultText)
        {
            _stID = stID;
            _stResult = stResult;
            _extResultText = extResultText;
            _extdData = new Array[0];
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="stID">Self Test ID</param>
        /// <param name="stResult">Selftest result</param>
        /// <param name="extResultText">Extended result text</param>
        /// <param name="extData">Extended result data</param>
        public ExtendedResult(
            int stID,
            EnumSelfTestResultCode stResult,
            string extResultText,
            Array extData)
        {
            _stID = stID;
            _stResult = stResult;
            _extResultText = extResultText;
            // The array is stored as given, so a null argument stays null here, unlike the shorter
            // constructors.
            _extdData = extData;
        }
    }

    /// <summary>
    /// This class is combining SelftestId, Name, Description, TestResultExtended and ExecutionTime.
    /// </summary>
    public class SelftestItem : SelftestDescription
    {
        /// <summary>
        /// Get or sets the execue status.
        /// true - execute
        /// false - not execute
        /// </summary>
        public Boolean Execute { get; set; }

        /// <summary>
        /// Selftest result
        /// </summary>
        public EnumSelfTestResultCode Result { get; set; }

        /// <summary>
        /// Extended result 
        /// </summary>
        public string DetailedResultText { get; set; }

        /// <summary>
        /// Extended result data
        /// </summary>
        public Array DetailedResultData { get; set; }

        /// <summary>
        /// Self-test execution time
        /// </summary>
        public int ExecutionTime { get; set; }
             

        /// <summary>
        /// Constructor
        /// </summary>
        public SelftestItem()
        {
            // The report writer reads DetailedResultData.Length, so an item must never be left
            // with a null array.
            DetailedResultText = string.Empty;
            DetailedDataDescription = string.Empty;
            DetailedResultData = new Array[0];
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">ID of test</param>
        /// <param name="name">Name of test</param>
        /// <param name="execute">true if test should be executed</param>
        /// <param name="description">Description of test</param>
        public SelftestItem(
            int id,
            string name,
            bool execute,
            string description)
            : this()
        {
            Id = id;
            Name = name;
            Execute = execute;
            Description = description;
            DetailedDataDescription = string.Empty;
            DetailedResultText = string.Empty;
            DetailedResultData = new Array[0];
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="item">Selftest description to copy</param>
        /// <param name="execute">true if test should be executed</param>
        public SelftestItem(SelftestDescription item, bool execute)
        {
            // This constructor does not chain to this(), so each text field is copied directly.
            // MethodDescription is not copied and keeps its null default, and a null item throws
            // at this line.
            Id = item.Id;
            Name = item.Name;
            FriendlyName = item.FriendlyName;
            Description = item.Description;
            DetailedDataDescription = item.DetailedDataDescription;
            Execute = execute;
            DetailedResultText = string.Empty;
            DetailedResultData = new Array[0];
        }

        /// <summary>
        /// ToString method
        /// </summary>
        /// <returns>Id and name separated by ':'</returns>
        public override string ToString()
        {
            // The invariant culture keeps the id digits the same on every machine locale, for
            // example "7:Camera".
            string textToDisplay = string.Format("{0}:{1}", Id.ToString(CultureInfo.InvariantCulture), Name);

            return textToDisplay;
        }
    }

    /// <summary>
    /// Item collection
    /// </summary>
    public class SelftestCollection : List<SelftestItem>
    {         
        private StreamWriter file;

        private enum TestedStatus
        {
            NOT_TESTED,
            PASS,
            FAIL
        };

        #region Public methods

        /// <summary>
        /// Creates a Selftest item with the given information.
        /// </summary>
        /// <param name="id">Selftest ID</param>
        /// <param name="name">Selftest name</param>
        /// <param name="execute">Value indicates that test is to be executed</param>
        /// <param name="description">Description about a test is to be executed</param>
        public SelftestItem SelftestInit(int id, string name, bool execute, string description)
        {
            // The item is only created and returned, not added to this collection; the caller must
            // call Add.
            SelftestItem st = new SelftestItem();

            st.Id = id;
            st.Name = name;
            st.Execute = execute;
            st.Description = description;

            return st;
        }

        /// <summary>
        /// Method for reading Selftest item from the collection based on Selftest Id.
        /// </summary>
        /// <param name="id">Key</param>
        public SelftestItem GetSelftestById(int id)
        {
            SelftestItem st = null;

            // The first item with a matching Id wins; items after it with the same Id are never
            // returned here.
            foreach (SelftestItem mySt in this)
            {
                if (mySt.Id == id)
                {
                    st = mySt;
                    break;
                }
            }

            // A missing id throws instead of returning null, so callers need no null check but
            // must catch KeyNotFoundException.
            if (st == null)
                throw new KeyNotFoundException("The key " + id + " does not exist");

            return (SelftestItem)st;
        }

        /// <summary>
        /// Method for reading the index of Selftest item in collection based on Selftest Id
        /// </summary>
        /// <param name="id">Key</param>
        /// <returns>Number of item in collection.</returns>
        public int GetSelftestCollectionIndexById(int id)
        {
            SelftestItem st = null;

            int count = 0;

            foreach (SelftestItem mySt in this)
            {
                if (mySt.Id == id)
                {
                    st = mySt;
                    break;
                }

                // The counter advances only for items that do not match, so on a match it equals
                // that item's list index. For example, a match on the third item returns 2.
                count++;
            }

            if (st == null)
                throw new KeyNotFoundException("The key " + id + " does not exist");

            return count;
        }

        /// <summary>
        /// Method for updating Selftest item execution flag
        /// </summary>
        /// <param name="id">Selftest id</param>
        /// <param name="execute">Selftest flag</param>
        public SelftestItem UpdateSelftestById(int id, bool execute)
        {
            SelftestItem st = null;

            // There is no break here, so every item sharing the id is updated, and the last match
            // is returned.
            foreach (SelftestItem mySt in this)
            {
                if (mySt.Id == id)
                {
                    mySt.Execute = execute;
                    st = mySt;
                }
            }

            if (st == null)
                throw new KeyNotFoundException("The key " + id + " does not exist");

            return (SelftestItem)st;
        }

        /// <summary>
        /// Method for updating Selftest item description
        /// </summary>
        /// <param name="id">Selftest id</param>
        /// <param name="desription">New Selftest description</param>
        public SelftestItem UpdateSelftestById(int id, string desription)
        {
            SelftestItem st = null;

            // As with the execute flag, every duplicate id gets the new description, and the last
            // match is returned.
            foreach (SelftestItem mySt in this)
            {
                if (mySt.Id == id)
                {
                    mySt.Description = desription;
                    st = mySt;
                }
            }

            if (st == null)
                throw new KeyNotFoundException("The key " + id + " does not exist");

            return (SelftestItem)st;
        }

        /// <summary>
        /// Method for updating item execute values
        /// </summary>
        /// <param name="id">Selftest id</param>
        /// <param name="result">Test result</param>
        /// <param name="detailedResultText">Detailed result text</param>
        /// <param name="extendedResultData">Detailed result data</param>
        /// <param name="executionTime">Execute time of test in ms</param>
        public SelftestItem UpdateSelftestById(int id, EnumSelfTestResultCode result, string detailedResultText, Array extendedResultData, int executionTime)
        {
            SelftestItem st = null;

            // Unlike the other updates, this one stops at the first match, so a duplicate id keeps
            // its older result.
            foreach (SelftestItem mySt in this)
            {
                if (mySt.Id == id)
                {
                    mySt.Result = result;
                    mySt.DetailedResultText = detailedResultText;
                    // The caller's array is stored as passed; a null here makes a later full
                    // report fail on Length, and the report then returns 1.
                    mySt.DetailedResultData = extendedResultData;
                    mySt.ExecutionTime = executionTime;
                    st = mySt;
                    break;
                }
            }

            if (st == null)
                throw new KeyNotFoundException("The key " + id + " does not exist");

            return (SelftestItem)st;
        }

        #endregion

        /// <summary>
        /// Generates Hardware selftest report
        /// </summary>
        /// <param name="productName">Product name</param>
        /// <param name="SWVersion">Software version</param>
        /// <param name="HwId">Hardware ID</param>
        /// <param name="logname">Name of destination report file</param>
        /// <param name="summaryOnly">true if only the summary lines are written</param>
        /// <returns>0 on success, 1 on failure</returns>
        public int SelftestReportDataManager(string productName, string SWVersion, string HwId, string logname, bool summaryOnly)
        {
            try
            {
                // Each call creates or overwrites a fixed-folder file named logname plus ".txt". A
                // missing folder or denied access is caught below and returned as 1.
                file = new StreamWriter(@"C:\Users\ReportUser\Reports\" + logname + ".txt");

                file.WriteLine("Product;{0};", productName);
                // Line breaks are removed so the release stays on one semicolon-separated line and
                // the report's lines keep their shape.
                SWVersion = SWVersion.Replace("\r", string.Empty);
                SWVersion = SWVersion.Replace("\n", string.Empty);

                file.WriteLine("Release; {0};", SWVersion);
                file.WriteLine("HW;{0};", HwId);
                // DateTime.Now is formatted with the current culture, so the date's look depends
                // on the machine.
                file.WriteLine("Date;Chi manual test:{0};", DateTime.Now);
                file.WriteLine("Selftest report: total number of selftests: {0}", this.Count);

                foreach (SelftestItem stItem in this)
                {
                    /* report test pass status for each test */
                    TestedStatus testedStatus = new TestedStatus();
                    // Results other than pass, not supported or not executed all count as FAIL, so
                    // any new result code is reported as a failure.
                    testedStatus = TestedStatus.NOT_TESTED;

                    if (stItem.Result == EnumSelfTestResultCode.eSelfTestResultCodeOk)
                        testedStatus = TestedStatus.PASS;
                    else if (stItem.Result == EnumSelfTestResultCode.eSelfTestResultCodeNotSupported ||
                                        stItem.Result == EnumSelfTestResultCode.eSelfTestResultCodeNotExecuted)
                        testedStatus = TestedStatus.NOT_TESTED;
                    else
                        testedStatus = TestedStatus.FAIL;

                    /* place detailed test result information into a log file */
                    if (!summaryOnly)
                    {
                        // The format "0x" is a custom numeric format, so the id prints in decimal
                        // followed by a literal "x", while the summary line prints it in hex.
                        file.WriteLine("ST ID:{0:0x}, Name: {1}, Status: {2}, Execution Time: {3}ms",
                            stItem.Id, stItem.Name, stItem.Result, stItem.ExecutionTime);
                        file.WriteLine("\tSelftest Friendly name:{0}", stItem.FriendlyName);
                        file.WriteLine("\tDescription:{0}", stItem.Description);
                        file.WriteLine("\tMethod:{0}", stItem.MethodDescription);
                        // The leading "\n" puts an extra blank line before this field inside each
                        // detail block.
                        file.WriteLine("\n\tDetailed data description:{0}", stItem.DetailedDataDescription);
                        file.WriteLine("\tDetailed text:{0}", stItem.DetailedResultText);

                        /* write detailed data */
                        file.Write("\tDetailed data:");
                        // Values are joined with commas and no trailing comma; for example { 1, 2,
                        // 3 } gives "1,2,3", and an empty array writes nothing after the label.
                        for (int i = 0; i < stItem.DetailedResultData.Length; i++)
                        {
                            file.Write("{0}", stItem.DetailedResultData.GetValue(i));
                            if (i < stItem.DetailedResultData.Length - 1)
                                file.Write(",");
                        }
                        file.Write("\n");
                    }

                    // The name is followed by the id in uppercase hex, for example 26 gives
                    // "(0X1A)". The embedded "\n" leaves a blank line after each summary line.
                    file.WriteLine("SUMMARY;{0}(0X{1:X});{2};\n", (object)stItem.Name, (object)stItem.Id, (object)testedStatus);
                }

                file.Close();
                return 0;
            }
            catch (Exception)
            {
                // The writer is closed on failure so the file handle is released. If construction
                // itself failed, the field still holds whatever an earlier call left there.
                if (file != null)
                    file.Close();
                return 1;
            }
        }
    }
}
