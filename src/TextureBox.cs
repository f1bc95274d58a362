using System.Windows.Forms;

namespace FoxLevelEditor
{
    /// <summary>
    /// A box that shows a texture.
    /// </summary>
    public class TextureBox : PictureBox
    {
    }
}
