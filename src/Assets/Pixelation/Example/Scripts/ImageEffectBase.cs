using UnityEngine;
namespace Assets.Pixelation.Example.Scripts
{
    [RequireComponent(typeof(Camera))]
    [AddComponentMenu("")] // Hide in menu
    public class ImageEffectBase : MonoBehaviour
    {
        #region Variables

        public Shader shader;
        private Material m_Material;

        #endregion

        #region Properties

        /// <summary>
        /// Created on first access. HideAndDontSave keeps it out of the hierarchy and out of saved
        /// scenes.
        /// </summary>
        protected Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material(shader);
                    m_Material.hideFlags = HideFlags.HideAndDontSave;
                }
                return m_Material;
            }
        }

        #endregion

        #region Functions

        // Called when start
        protected virtual void Start()
        {
            // Disable if we don't support image effects
            if (!SystemInfo.supportsImageEffects)
            {
                // With no image effect support, the component turns itself off and the shader is
                // never checked.
                enabled = false;
                return;
            }

            // Disable the image effect if the shader can't
            // run on the users graphics card
            if (!shader || !shader.isSupported)
                enabled = false;
        }

        // Called when disabled to destroy the material used by this effect
        protected virtual void OnDisable()
        {
            // The material is destroyed on disable and recreated on its next access.
            if (m_Material)
            {
                DestroyImmediate(m_Material);
            }
        }

        #endregion
    }
}
