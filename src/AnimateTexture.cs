/*
 * Plays an animation from a sprite sheet laid out in rows of equal-sized frames. LoadSprite must
 * run first, since it sets the frame size, frames per row and timing that Update and
 * GetFrameRectangle depend on. Update then moves the current frame forward as game time passes,
 * and Draw picks that frame's cell out of the sheet and draws it centred on the sprite position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
namespace FoxLevelEditor
{
    class AnimateTexture
    {
        Texture2D spriteTexture;
        Vector2 spriteOrigin;
        Vector2 spritePos;

        int frameCount;
        float timePerFrame;
        float totalElapsed;
        int currentFrame;
        int framesPerSec;
        int framesPerRow;
        int frameWidth = 0;
        int frameHeight = 0;
        int horizontalSpace, verticalSpace;

        /// <summary>
        /// Turns a frame index into its cell on the sheet, reading left to right and then top to
        /// bottom, stepping over the spacing after each frame; with 4 frames per row, frame 6 gives
        /// column 2, row 1, so x = 2 * (frameWidth + horizontalSpace) and y = frameHeight + verticalSpace.
        /// </summary>
        Rectangle GetFrameRectangle(int _frameNumber)
        {
            
            return new Rectangle((_frameNumber % framesPerRow) * (frameWidth + horizontalSpace), 
                (_frameNumber / framesPerRow) * (frameHeight + verticalSpace), frameWidth, frameHeight);
        }

        
        public void SetPosition(int _x, int _y)
        {
            spritePos.X = _x;
            spritePos.Y = _y;
        }
        public void LoadSprite(Texture2D _texture2D,int _posX,int _posY,int _numFrames,int _frameWidth,int _frameHeight,int _horizontalSpace,int _verticalSpace,int _framesPerSec)
        {
            spriteTexture = _texture2D;
            frameWidth = _frameWidth;
            frameHeight = _frameHeight;
            horizontalSpace = _horizontalSpace;
            verticalSpace = _verticalSpace;
            // Integer division drops any partial frame at the right edge; for example, a
            // 256-pixel-wide sheet with 60-pixel frames and 4-pixel spacing gives 256 / 64 = 4
            // frames per row.
            framesPerRow = (spriteTexture.Width / (frameWidth + _horizontalSpace));
            frameCount = _numFrames;
            framesPerSec = _framesPerSec;
            // At 10 frames per second each frame lasts 0.1 seconds; a framesPerSec of zero makes
            // this infinity, so the frame never advances.
            timePerFrame = 1f / framesPerSec;
            currentFrame = 0;
            totalElapsed = 0;
            spriteOrigin = new Vector2((frameWidth / 2) , (frameHeight / 2));
            spritePos = new Vector2(_posX, _posY);
        }
        public void Update(GameTime _gameTime)
        {
            float elapsed = (float)_gameTime.ElapsedGameTime.TotalSeconds;
            totalElapsed += elapsed;
            // Subtracting one frame's time keeps the leftover for the next call, so at most one
            // frame advances per Update; the modulo wraps from frameCount - 1 back to 0.
            if (totalElapsed > timePerFrame)
            {
                currentFrame++;
                currentFrame %= frameCount;
                totalElapsed -= timePerFrame;
            }
        }
        public void Draw(SpriteBatch _spriteBatch)
        {
            // The origin set to half the frame size makes spritePos the centre of the drawn frame,
            // and 0.6 is the layer depth.
            _spriteBatch.Draw(spriteTexture,
                spritePos,
                GetFrameRectangle(currentFrame),
                Color.White,
                0.0f,
                spriteOrigin,
                1.0f,
                SpriteEffects.None, 
                0.6f);
        }
    }
}
