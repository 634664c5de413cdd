using UnityEngine;

namespace I2.Loc {
    /// <summary>
    /// Interface for components that can replace parameters in Translations.
    /// </summary>
    public interface ILocalizationParamsManager
    {
        /// <summary>
        /// Invoked by the Localization system when this manager needs to return the value for the specified Param
        /// </summary>
        string GetParameterValue(string Param);
    }
}
