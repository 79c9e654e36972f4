using System;

namespace Nokia.RD.MessageAPI {
    /// <summary>
    /// Implements SubblockContainer interface. Contains one SubblockContainer object.
    /// </summary>
    /// <typeparam name="SUBBLOCKS"></typeparam>
    [Serializable()]
    public class SubblockContainer<SUBBLOCKS> : ISubblockContainer<SUBBLOCKS> where SUBBLOCKS : ISubblocks, new()
    {
        SUBBLOCKS subblocks;

        /// <summary>
        /// Basic constructor
        /// </summary>
        public SubblockContainer()
        {
            // For a value-type SUBBLOCKS the default is non-null and is used as is. Reference
            // types get a new instance, so Subblocks is never null.
            if (default(SUBBLOCKS) != null)
            {
                subblocks = default(SUBBLOCKS);
            }
            else
            {
                subblocks = new SUBBLOCKS();
            }
        }
        
        /// <summary>
        /// Wrapper which contains one Subblock
        /// </summary>
        public SUBBLOCKS Subblocks
        {
            get { return subblocks; }
        }
    }
}
