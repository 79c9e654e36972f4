/*
 * Structure subclass that owns a SubblockContainer, created together with the object, and exposes
 * that container's SUBBLOCKS instance through Subblocks.
 */
using System;
using Nokia.RD.MessageAPI;

namespace Nokia.RD.MessageAPI
{
    /// <summary>
    /// Convenience class for structures that have subblocks themselves.
    /// </summary>
    [Serializable]
    public abstract class StructureWithSubblocks<SUBBLOCKS> : Structure, ISubblockContainer<SUBBLOCKS>
        where SUBBLOCKS : ISubblocks, new()
    {
        public SUBBLOCKS Subblocks
        {
            get { return subblocks.Subblocks; }
        }

        SubblockContainer<SUBBLOCKS> subblocks = new SubblockContainer<SUBBLOCKS>();

        protected StructureWithSubblocks()
        {
        }

    }
}
