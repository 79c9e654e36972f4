using System;



namespace Nokia.RD.MessageAPI {
	/// <summary>
	/// Base class for subblocks besides Structure. For example MBUS. Not used at API 2.0.
	/// </summary>
	[Serializable]
	public abstract class SubblockWithSubblocks<SUBBLOCKS, SUBBLOCK_ID_TYPE, SUBBLOCK_IDS>:Subblock< SUBBLOCK_ID_TYPE, SUBBLOCK_IDS>, ISubblockContainer<SUBBLOCKS>
		where SUBBLOCKS:ISubblocks, new() where SUBBLOCK_ID_TYPE: struct where SUBBLOCK_IDS:struct {
		
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="subblockId">Id of the subblock</param>
		protected SubblockWithSubblocks (SUBBLOCK_IDS subblockId)
			: base( subblockId)
		{}
		
		/// <summary>
		/// Access subblocks.
		/// </summary>
		public SUBBLOCKS Subblocks {
			// The container's own SUBBLOCKS instance is returned, so changes made through it
			// change this subblock.
			get { return subblocks.Subblocks; }
		}
		private SubblockContainer<SUBBLOCKS> subblocks = new SubblockContainer<SUBBLOCKS>();
	}
}
