/*
 * Builds a view matrix for SpriteBatch that translates by (X, Y) first, then scales, and in the
 * first overload also rotates around Z by the given angle in radians.
 */
using Microsoft.Xna.Framework;

namespace FoxLevelEditor
{
    public static class Camera
    {
        public static Matrix CameraMatrix(int X, int Y, float scale, float vibration)
        {
            return Matrix.CreateTranslation(new Vector3(X, Y, 0)) * Matrix.CreateScale(scale) * Matrix.CreateRotationZ(vibration);
           
        }
        public static Matrix CameraMatrix(int X, int Y, float scale)
        {
            return     Matrix.CreateTranslation(new Vector3(X, Y, 0)) * Matrix.CreateScale(scale) ;
            
        }
    }
}
