/*
 * Stores a level's placed items as parallel static lists and converts level text to and from pack
 * files. Saving reads a finished text file, flips every bit of every byte, and writes the result
 * next to it with a .FoxPack extension. Loading flips the bytes back, then splits the text into
 * the asset names and an optional path that come before <Level1>, followed by each numbered level
 * block, and stores them in temp's static lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.IO;


namespace FoxLevelEditor
{
    public class LevelData
    {
        public static string LevelXml = "";
        /// <summary>
        /// The texture, position, effects and Physics lists run in parallel, where index i in each
        /// one describes the same placed item.
        /// </summary>
        public static List<Texture2D> texture;
        public static List<Vector2> position;
        public static List<SpriteEffects> effects;
        public static int LevelNumber = 1;
        public static List<PhysicsMode> Physics;
        public enum PhysicsMode { Free, Static, Dynamic }

        internal static void SaveXml(string path, string strngXml)
        {
            // Creates the file or overwrites it, and writes the string unchanged.
            using (StreamWriter outfile = new StreamWriter(path))
            {
                outfile.Write(strngXml);
                outfile.Close();
                outfile.Dispose();
            }
        }
        internal static void saveinbinary(string selectedfile)
        {
            byte[] bytes = ToBinary(selectedfile);

            // Replaces the last four characters of the path, so "level.xml" becomes
            // "level.FoxPack"; a path shorter than four characters makes Substring throw.
            using (BinaryWriter writer = new BinaryWriter(File.Create(selectedfile.Substring(0, selectedfile.Length - 4) + ".FoxPack")))
            {
                writer.Write(bytes);
                writer.Close();
                writer.Dispose();
            }
        }
        /// <summary>
        /// encrypt string xml to array of bytes
        /// </summary>
        /// <param name="strpath"></param>
        /// <returns></returns>
        private static byte[] ToBinary(string strpath)
        {
            string sBinary = string.Empty;
            byte TempByte, cByte;
            byte[] binary = File.ReadAllBytes(strpath);
            byte[] cBinary = new byte[binary.Length];
            for (int i = 0; i < binary.Length; i++)
            {
                TempByte = binary[i];
                // Writes the byte out as eight '0' or '1' characters, most significant bit first,
                // and the next loop rebuilds the byte with each bit flipped; for example, 0x3C
                // gives "00111100" and becomes 0xC3, which is the same as XOR with 0xFF.
                for (int j = 0; j < 8; j++)
                {
                    sBinary += (TempByte & 0x80) > 0 ? "1" : "0";
                    TempByte <<= 1;
                }
                cByte = 0;
                for (int y = 0; y < 8; y++)
                {
                    char[] x = sBinary.Substring(y, 1).ToCharArray();
                    cByte = (byte)(cByte | (byte.Parse(x[0].ToString()) ^ 1));
                    if (y != 7) cByte <<= 1;

                }
                cBinary[i] = cByte;
                sBinary = string.Empty;
            }
            return cBinary;
        }
        string texturenamelist="";
        public void LoadPack(string PackPath)
        {
            int index1 = 0;
            int index2 = 0;
            int i = 1;
            int j = 0;
            string binarytoxmlstring;

            binarytoxmlstring = binaryTOxml(PackPath);
                // Everything before the first "<Level1>" is the asset header; if that tag is
                // missing, IndexOf returns -1 and Substring throws.
                texturenamelist = binarytoxmlstring.Substring(0, binarytoxmlstring.IndexOf("<Level1>"));
                temp.AssetNameList.Clear();
                // Each name sits between two dashes, and each dash closes one name and opens the
                // next; for example, "-a-b-" adds "a" and then "b", and the loop stops when no
                // dash follows the last one.
                while (texturenamelist.IndexOf("-", index2 + 1) != -1)
                {
                    index1 = texturenamelist.IndexOf("-", index2);
                    index2 = texturenamelist.IndexOf("-", index1 + 1);
                    temp.AssetNameList.Add(texturenamelist.Substring(index1 + 1, index2 - index1 - 1));
                    j++;
                }
                if (texturenamelist.IndexOf("#", index2 + 2) != -1)
                {
                    index1 = texturenamelist.IndexOf("#", index2);
                    index2 = texturenamelist.IndexOf("#", index1 + 1);
                    // Takes the text between the first two '#' marks after the names, so "#dir#"
                    // sets listveiwpath to "dir".
                    temp.listveiwpath = (texturenamelist.Substring(index1 + 1, index2 - index1 - 1));
                }
                temp.LevelList.Clear();
                temp.CurrentLevelNumber = 1;
                // Levels must be numbered in order from 1, because reading stops at the first
                // missing number.
                while (binarytoxmlstring.IndexOf("<Level" + i.ToString()) != -1)
                {
                    index1 = binarytoxmlstring.IndexOf("<Level" + i.ToString());
                    index2 = binarytoxmlstring.IndexOf("/Level" + i.ToString());
                    // index2 points at the '/', and "/LevelN>" is 7 characters plus the digits of
                    // N, so this length ends just after the closing tag; for example, "/Level1>"
                    // is 8 characters.
                    temp.LevelList.Add(binarytoxmlstring.Substring(index1, index2 - index1 + 7 + i.ToString().Length));
                    i++;



                }
            
            }
        private string binaryTOxml(string selectedBinary)
        {
            byte[] binary = File.ReadAllBytes(selectedBinary);
            
            for (int i = 0; i <= binary.Count()-1; i++)
            {
                // XOR with 0xFF inverts every bit, which undoes ToBinary, and the bytes are then
                // decoded as UTF-8, as SaveXml wrote them.
                binary[i] = (byte)(binary[i] ^ 0xFF);
            }

            return Encoding.UTF8.GetString(binary);
            }
     
       
       
        }
    }
