/*
 * Declares the result codes and test-selection actions for a phone self-test, plus the interface
 * that drives it. The interface picks tests either by an EnumSelfTestAction group or by an
 * explicit list of test IDs. Most methods return an untyped Array and report their status through
 * an out EnumSelfTestResultCode. The start methods return only a status code, while names, IDs and
 * results come back from the read and wait methods.
 */
using System;

using Nokia.Chi;
using Nokia.Chi.Connectivity;

namespace Nokia.Chi.Product.Selftest
{
    /// <summary>
    /// Values after Ok count up by one, so Fail is 1 and Executing is 14, while ResultUndef stands
    /// apart at 255.
    /// </summary>
    public enum EnumSelfTestResultCode
    {
        eSelfTestResultCodeOk = 0,
        eSelfTestResultCodeFail,
        eSelfTestResultCodeBusy,
        eSelfTestResultCodeNotExecuted,
        eSelfTestResultCodeNotSupported,
        eSelfTestResultCodeShortCircuit,
        eSelfTestResultCodeNoSignal,
        eSelfTestResultCodeNoPower,
        eSelfTestResultCodeWrongOrMissingID,
        eSelfTestResultCodeNoSim,
        eSelfTestResultCodeMinor,
        eSelfTestResultCodeSevere,
        eSelfTestResultCodeFatal,
        eSelfTestResultCodeTimeout,
        eSelfTestResultCodeExecuting,
        eSelfTestResultCodeResultUndef = 0xFF
    }

    /// <summary>
    /// Marked serializable, unlike the result code enum.
    /// </summary>
    [Serializable()]
    public enum EnumSelfTestAction
    {
        eSelfTestActionListedTests = 0,
        eSelfTestActionStartupTests,
        eSelfTestActionRuntimeTests,
        eSelfTestActionAllPossibleTests,
        eSelfTestActionBackgroundTests,
        /// <summary>
        /// CareTests is 0x80 (128), outside the 0 to 4 run of the other actions.
        /// </summary>
        eSelfTestActionCareTests = 0x80,
    }
    public interface IChiSelftest : IInitializable, IReleasable
    {
        long ConfigureTimeout { get; set; }
        /// <summary>
        /// The Listed methods take explicit test IDs, while the methods below choose tests by
        /// action.
        /// </summary>
        Array ReadListedTestNames(int[] SelftesIDs, out EnumSelfTestResultCode peResult);
        Array ReadListedTestResult(int[] SelftesIDs, out EnumSelfTestResultCode peResult);
        Array ReadTestIDs(EnumSelfTestAction eAction, out EnumSelfTestResultCode peResult);
        Array ReadTestNames(EnumSelfTestAction eAction, out EnumSelfTestResultCode peResult);
        Array ReadTestResults(EnumSelfTestAction eAction, out EnumSelfTestResultCode peResult);
        Array RunDetailedTest(long lIndex, out EnumSelfTestResultCode peResult);
        /// <summary>
        /// Unlike its neighbours, this returns an ExtendedResult and has no out status parameter.
        /// </summary>
        ExtendedResult ReadExtDetailedTestResults(int stID, bool executeTest);
        EnumSelfTestResultCode StartListedTests(Array vaIDs);
        EnumSelfTestResultCode StartTests(EnumSelfTestAction eAction);
        Array WaitTestResults(out EnumSelfTestResultCode peResult);
        /// <summary>
        /// This method reads the predefined selftests name and id values from the Product Control result file.
        /// </summary>
        /// <returns>Predefined selftest report list.</returns>
        SelftestCollection ReadPreDefinedSelftestInfo();
        /// <summary>
        /// This method reads the selftest description from the Product control configuration file.
        /// </summary>
        /// <param name="stID">Selftest ID.</param>
        /// <returns>Selftest report.</returns>
        SelftestDescription ReadSelftestDescription(int stID);
    }
}
