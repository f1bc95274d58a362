// Stands in for the XNA Framework 4.0 content manager, built on Windows Forms and System.Drawing:
// it reads RootDirectory/name.png beside the program in place of the content pipeline's .xnb files.
using System;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        public string RootDirectory { get; set; }

        public T Load<T>(string assetName)
        {
            using (Stream stream = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, RootDirectory, assetName + ".png")))
            {
                Texture2D texture = Texture2D.FromStream(null, stream);
                texture.Name = assetName;
                return (T)(object)texture;
            }
        }
    }
}
