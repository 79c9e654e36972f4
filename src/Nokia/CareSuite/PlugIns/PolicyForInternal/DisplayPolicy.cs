/*
 * Supplies the IDisplayPolicy through an MEF export, answering whether product information may
 * show its warning column.
 */
using System.ComponentModel.Composition;
using Nokia.CareSuite.PlugIns.Policy;
namespace Nokia.CareSuite.PlugIns.PolicyForInternal
{
    [Export(typeof(IDisplayPolicy))]
    public sealed class DisplayPolicy : IDisplayPolicy
    {
        #region IDisplayPolicy Members

        public bool CanProductInfoShowsWarningColumn()
        {
            // The answer is unconditional, so the warning column is permitted in every case.
            return true;
        }

        #endregion
    }
}
