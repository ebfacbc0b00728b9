using System;
using UnityEngine;

namespace VelraVel.Common.Data.Runtime
{
    /// <summary>
    /// Represents the build index of a given scene.
    /// </summary>
    [Serializable]
    public class SceneField : ISerializationCallbackReceiver
    {
        #region Serialized Fields

        /// <summary>
        /// Hidden from the default inspector; the value comes only from Unity serialization, since
        /// nothing in this class assigns it.
        /// </summary>
        [SerializeField]
        [HideInInspector]
        private int _sceneIndex;

        #endregion Serialized Fields

        #region Public Properties

        public int SceneIndex => _sceneIndex;

        #endregion

        #region Unity Methods

        /// <inheritdoc />
        public void OnBeforeSerialize() {}

        /// <inheritdoc />
        public void OnAfterDeserialize() {}

        #endregion

        #region Implicit Operators

        /// <summary>
        /// Allows this object to be used like an int in most cases.
        /// </summary>
        public static implicit operator int(SceneField sceneField)
        {
            // Returns the index directly, so a SceneField can be passed wherever an int build
            // index is expected.
            return sceneField._sceneIndex;
        }

        #endregion
    }
}
