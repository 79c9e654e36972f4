namespace Nokia.Chi.Product.Sim
{
    /// <summary>
    /// Interface for 'ChiSim'
    /// </summary>
    public interface IChiSim : IInitializable, IReleasable
    {
		/// <summary>
		/// Configure the timeout for Sim in milliseconds
		/// </summary>
		long ConfigureTimeout { get; set; }
		/// <summary>
		/// Method for get query dual SIM status
		/// </summary>
		/// <param name="Slot">Indicates the ID of the SIM slot</param>
		/// <param name="IfType">Indicates the physical interface type of the SIM ID defined by the Source</param>
		/// <returns>This interface should return SIM status when it is called whose value could be 0x00 – Insert, 0x01 – Remove and 0xFF - invalid</returns>
		int GetDualSimStatus(int Slot, int IfType);
		/// <summary>
		/// Method for checking if SIM is inserted or not
		/// </summary>
		/// <param name="Slot">Indicates the ID of the SIM slot</param>
		/// <param name="IfType">Indicates the physical interface type of the SIM ID defined by the Source</param>
		/// <returns>This interface returns true if SIM is inserted else returns false.</returns>
		bool IsSimInserted(int Slot, int IfType);
		/// <summary>
		/// Method used to check whether SIM NFC test is success (or) not
		/// </summary>
		/// <returns>This interface returns true to specify SIM NFC test is successful else returns false </returns>
		bool SimNfcTest();
 	}
}
