using System;

namespace Nokia.RD.MessageAPI {
	/// <summary>
	/// Resource information. Can be used to search right IsiParsers.
	/// </summary>
	[Serializable]
	public class IsiResourceInfo {
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name">Name of the resource</param>
		/// <param name="version">Version of the resource</param>
		public IsiResourceInfo( string name, IsiVersion version) {
			if( name == null) throw new ArgumentNullException( "name");
			// An empty name is rejected just like a null one, so Name is never empty.
			if( name.Length < 1) throw new ArgumentException(  "name");
			this.name = name;
			this.version = version;
		}
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name">Name of the resource</param>
		/// <param name="version">Version of the resource as string representation</param>
		public IsiResourceInfo( string name, string version) : this( name, new IsiVersion( version)) {
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="name">Name of the resource</param>
		public IsiResourceInfo( string name) : this( name, new IsiVersion()) {
		}
		
		/// <summary>
		/// Name of the resource.
		/// </summary>
		public string Name {
			get { return name;}
		}
		/// <summary>
		/// Version of the resource.
		/// </summary>
		public IsiVersion Version {
			get { return version;}
			set { version = value;}
		}
		private readonly string name;
		private IsiVersion version;
	}
}
