/*
 * Holds the editor's shared static state, such as the loaded asset names, the level strings and
 * the current level index, and turns the placed textures in LevelData's lists into one tagged
 * level string.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
namespace FoxLevelEditor
{
    public class temp : Game1
    {
        public static string AssetName = "";
        public static string listveiwpath = "";
        public static string PathAsset="";
        public static bool AssetPicked=false;
        public static bool mouseOverGameScreen = false;
        public  static int x = 0;
        public static int y=0;
     
        internal static bool changflag = false;
        internal static int SelectedLevelNumberShow = 0;
        internal static int CurrentLevelNumber = 1;
        
        internal static List<string> AssetNameList = new List<string>();
       
        internal static List<string> LevelList = new List<string>();
        public static Texture2D CourseTexture;
        internal static int SelectedObjectIndex = -1;
        internal static Microsoft.Xna.Framework.Vector2 DragOffset = Microsoft.Xna.Framework.Vector2.Zero;
        /// <summary>
        /// Needs LevelList to already contain an entry at CurrentLevelNumber, and it needs
        /// position, effects and Physics to have at least as many entries as texture, because all
        /// four lists are read with the same index.
        /// </summary>
        internal static void AddToLevelList()
        {
            LevelData.LevelXml = "";
            // The tag number is one more than the list index, so index 0 is written as
            // <Level1>...</Level1>, which is the numbering LoadPack searches for starting at 1.
            LevelData.LevelXml += "<Level" + (CurrentLevelNumber + 1).ToString() + ">";
            for (int i = 0; i < LevelData.texture.Count; i++)
            {
                LevelData.LevelXml += "<Name>" + LevelData.texture[i].Name + "</Name>" + "<PositionX>" +
                    LevelData.position[i].X.ToString() + "</PositionX>" + "<PositionY>" +
                    LevelData.position[i].Y.ToString() + "</PositionY>" +
                   "<Effect>" + LevelData.effects[i].ToString() + "</Effect>" +
                   "<PhysicMode>" + LevelData.Physics[i].ToString() + "</PhysicMode>";
            }
            LevelData.LevelXml += "</Level" + (CurrentLevelNumber + 1).ToString() + ">";

            // Replaces the stored level in place and then clears the shared LevelXml buffer, so
            // the next build starts from an empty string.
            LevelList[CurrentLevelNumber] = LevelData.LevelXml;
            LevelData.LevelXml = "";
        }
    }
}
