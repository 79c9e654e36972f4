using System;
using System.Security.Permissions;

namespace Nokia.RD.MessageAPI {
    /// <summary>
    /// Class defining the subblock container of Array item.
    /// </summary>
    /// <typeparam name="SUBBLOCKS"></typeparam>
    [Serializable()]
    public abstract class ArrayItemWithSubblocks<SUBBLOCKS> : ArrayItem, ISubblockContainer<SUBBLOCKS> where SUBBLOCKS : ISubblocks, new()
    {
        /// <summary>
        /// Created with the item, so the container is never null. What it holds follows
        /// SubblockContainer's rules.
        /// </summary>
        SubblockContainer<SUBBLOCKS> subblocks = new SubblockContainer<SUBBLOCKS>();

        /// <summary>
        /// Protected constructor
        /// </summary>
        protected ArrayItemWithSubblocks()
        {
        }

        /// <summary>
        /// Returns wrapper for Subblocks of this class.
        /// </summary>
        public SUBBLOCKS Subblocks
        {
            get { return subblocks.Subblocks; }
        }
    }
}
