// Stand-in for the Unity engine's rendering (Camera, Sprite, SpriteRenderer, Texture2D): there is
// no renderer, so the screen is blank; a texture encodes as a real PNG through BigGustave.
using BigGustave;

namespace UnityEngine
{
    /// <summary>
    /// A camera; main is the first live one.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Component component in Engine.components)
                {
                    if (component is Camera camera && camera.enabled && camera.gameObject.activeInHierarchy)
                    {
                        return camera;
                    }
                }
                return null;
            }
        }
    }

    /// <summary>
    /// A named placeholder picture.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// Keeps the sprite it shows.
    /// </summary>
    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
    }

    /// <summary>
    /// Texture formats.
    /// </summary>
    public enum TextureFormat
    {
        RGB24 = 3
    }

    /// <summary>
    /// A picture of width x height blank pixels.
    /// </summary>
    public class Texture2D : Object
    {
        private readonly int width;

        private readonly int height;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// The screen is blank, so the pixels read stay blank.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            return PngBuilder.Create(width, height, false).Save();
        }
    }
}
