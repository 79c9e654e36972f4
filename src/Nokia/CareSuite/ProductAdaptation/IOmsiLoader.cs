using System;
using System.Collections.Generic;
using Nokia.Omsi.Extended.v10;
using Nokia.Omsi.Module.v20;

namespace Nokia.CareSuite.ProductAdaptation
{
    /// <summary>
    /// Omsi Loader interface define the OMSI object's properties and methods
    /// contains all orf the possiblility to access the OMSI
    /// </summary>
    public interface IOmsiLoader
    {
        /// <summary>
        /// Interface of Regular OMSI Module
        /// </summary>
        OmsiModule OmsiModule { get; }

        /// <summary>
        /// Inteface of Extended OMSI Module
        /// </summary>
        OmsiExtended OmsiExtended { get; }

        /// <summary>
        /// Load supported OMSI module
        /// </summary>
        /// <param name="typeDesignator">Type dedignator of module</param>
        /// <returns>All the asigned instances of module</returns>
        ICollection<string> LoadSupportModule(string typeDesignator);

        /// <summary>
        /// An event that is raised when <see cref="OmsiLoader"/> loaded. OMSIBROWSER used to suport searching
        /// </summary>
        event EventHandler<EventArgs> Loaded;

        /// <summary>
        /// Interface of OMSI loading and establishing communications with NAS OMSI Framework
        /// </summary>
        void Load();
    }
}
