using UnityEngine;

namespace BrateLor.Shaders.ImageEffects
{
    // This is the base class for image effects that contains common functionality: a lazily created material and a Camera reference.

    // IEBase can be serialized and saved as "regular data",
    // as well as having Unity execute it from edit mode.

    [System.Serializable]
    [ExecuteInEditMode]
    public class IEBase : MonoBehaviour
    {
        #region Fields

        /// <summary>
        /// The material is built once from whatever shader holds at first access and then cached,
        /// so the shader must be set before material is first read.
        /// </summary>
        Material _material;
        Camera _camera;

        #endregion

        #region Properties

        protected Material material
        {
            get
            {
                // If material is not assigned, create a new material from the shader.

                if (!_material)
                {
                    _material = new Material(shader);
                    // HideAndDontSave keeps the material out of the scene and out of automatic
                    // cleanup, so OnDisable has to destroy it by hand.
                    _material.hideFlags = HideFlags.HideAndDontSave;
                }

                return _material;
            }
        }


        protected Shader shader { get; set; }


        protected Camera camera
        {
            get
            {
                // If camera reference is not assigned, get from GameObject.

                if (!_camera)
                    _camera = GetComponent<Camera>();

                return _camera;
            }
        }

        #endregion

        #region Monobehaviour functions

        void Awake()
        {
        }


        void Start()
        {
        }


        void Update()
        {
        }


        void OnRenderImage(RenderTexture source, RenderTexture destination)
        {
        }


        protected void blit(RenderTexture source, RenderTexture destination)
        {
            Graphics.Blit(source, destination, material);
        }


        void OnDisable()
        {
            // This will ensure that the material is destroyed
            // when the script is disabled.

            if (_material)
                DestroyImmediate(_material);
        }

        #endregion
    }
}
