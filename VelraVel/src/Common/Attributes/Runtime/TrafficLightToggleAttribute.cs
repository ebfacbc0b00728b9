/*
 * Property attribute holding the two texture paths for an on/off toggle, each prefixed with the
 * TrafficLights/ folder.
 */
using UnityEngine;

namespace VelraVel.Common.Attributes.Runtime
{
    public class TrafficLightToggleAttribute : PropertyAttribute
    {
        #region Constants

        private const string BasePath = "TrafficLights/";

        #endregion

        #region Constructors

        /// <summary>
        /// With no arguments the on texture is lightGreen. The one-argument form with "lightRed"
        /// gives OnTexture "TrafficLights/lightRed" and OffTexture "TrafficLights/lightOff".
        /// </summary>
        public TrafficLightToggleAttribute() : this("lightOff", "lightGreen") { }

        public TrafficLightToggleAttribute(string onTexture) : this("lightOff", onTexture) { }

        public TrafficLightToggleAttribute(string offTexture, string onTexture)
        {
            OnTexture = BasePath + onTexture;
            OffTexture = BasePath + offTexture;
        }

        #endregion

        #region Public Properties

        public string OnTexture { get; private set; }

        public string OffTexture { get; private set; }

        #endregion
    }
}
