/*
 * Animation plays a sprite strip whose frames sit side by side in one row, frame i starting at x =
 * i * FrameWidth. Initialize sets the frame size, frame count, time per frame, tint and scale, and
 * marks the animation active. Update then advances the frame by elapsed milliseconds and rebuilds
 * the source and destination rectangles. The first two Draw overloads rely on those rectangles, so
 * Update must run before them. The rotating and scaling overloads instead draw centred on Position
 * with a fixed 90-degree offset and ignore the current frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace AlreNix
{
    class Animation
    {
        // Image representing the sprite strip
        public Texture2D spriteStrip;
        public float scale;

        /// <summary>
        /// Milliseconds gathered since the last frame change; reset to zero on each change, so any
        /// time past frameTime is dropped.
        /// </summary>
        private int elapsedTime;
        private int frameTime;
        private int frameCount;
        private int currentFrame;
        private Color color;

        private Rectangle sourceRect = new Rectangle();
        private Rectangle destinationRect = new Rectangle();

        public int FrameWidth;
        public int FrameHeight;

        public Boolean Active;
        public Boolean Looping;
        public Vector2 Position;

        /// <summary>
        /// Only the ten-argument Initialize sets this flag; the nine-argument one always passes
        /// false.
        /// </summary>
        public bool IsBadExplosion;
        
        public void Initialize(Texture2D texture, Vector2 position, int frameWidth, int frameHeight, int frameCount, int frametime, Color color, float scale, bool looping)
        {
            Initialize(texture, position, frameWidth, frameHeight, frameCount, frametime, color, scale, looping,
                false);
        }
        public void Initialize(Texture2D texture, Vector2 position, int frameWidth, int frameHeight, int frameCount, int frametime, Color color, float scale, bool looping, bool BadExplosion)
        {
            IsBadExplosion = BadExplosion;

            this.color = color;
            FrameWidth = frameWidth;
            FrameHeight = frameHeight;
            this.frameCount = frameCount;
            frameTime = frametime;
            this.scale = scale;

            Looping = looping;
            Position = position;
            spriteStrip = texture;

            // Set the time to zero
            elapsedTime = 0;
            currentFrame = 0;

            // Set the Animation to active by default
            Active = true;
        }

        public void Update(GameTime gameTime)
        {
            if (!Active) return;

            elapsedTime += (int) gameTime.ElapsedGameTime.TotalMilliseconds;
            // The frame changes only once elapsed time is strictly greater than frameTime, so with
            // frameTime 30 and 16 ms ticks it goes 16, 32, then changes: one frame every second
            // tick.
            if (elapsedTime > frameTime)
            {
                currentFrame++;

                // After the last frame the index wraps to 0. A non-looping animation also goes
                // inactive here, so it stops drawing instead of showing frame 0.
                if (currentFrame == frameCount)
                {
                    currentFrame = 0;
                    if (!Looping)
                    {
                        Active = false;
                    }
                }
                elapsedTime = 0;
            }

            // Grab the correct frame in the image strip by multiplying the currentFrame index by the Frame width
            sourceRect = new Rectangle(currentFrame * FrameWidth, 0, FrameWidth,
                FrameHeight);

            // Assign the correct postion (inside spriteStrip) and dimensions (Frame width and Height) to the destination rectangle
            destinationRect = new Rectangle((int) Position.X - (int) (FrameWidth * scale)/2,
                (int) Position.Y - (int) (FrameHeight * scale)/2, (int) (FrameWidth*scale), (int) (FrameHeight*scale));
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // Only draw the animation when the animation is active
            if (Active)
            {
                spriteBatch.Draw(spriteStrip, destinationRect, sourceRect, color);
            }
        }

        public void Draw(SpriteBatch spriteBatch, Color color)
        {
            // Only draw the animation when the animation is active
            if (Active)
            {
                spriteBatch.Draw(spriteStrip, destinationRect, sourceRect, color);
            }
        }

        public void Draw(SpriteBatch spriteBatch, float rotation, Rectangle destination, Color color)
        {
            if (Active)
            {
                // Draws the given rectangle of the strip as the source region, turned by rotation
                // plus 90 degrees about the centre of the whole texture, at layer depth 1.
                spriteBatch.Draw(spriteStrip, Position, destination,
                    Color.White, rotation + MathHelper.ToRadians(90), new Vector2(spriteStrip.Width/2, spriteStrip.Height/2), 1, SpriteEffects.None, 1);
            }
        }

        public void Draw(SpriteBatch spriteBatch, float rotation)
        {
            if (Active)
            {
                spriteBatch.Draw(spriteStrip, Position, null,
                    Color.White, rotation + MathHelper.ToRadians(90), new Vector2(spriteStrip.Width / 2, spriteStrip.Height / 2), 1, SpriteEffects.None, 1);
            }
        }
        public void Draw(SpriteBatch spriteBatch,float rotation,Vector2 scale)
        {
            if (Active)
            {
                // A zero scale component becomes 1, so that axis draws unscaled rather than
                // collapsing. Vector2 is a struct, so the caller's value is left unchanged.
                if(scale.X==0)
                {
                    scale.X = 1;
                }
                if (scale.Y == 0)
                {
                    scale.Y = 1;
                }
                spriteBatch.Draw(spriteStrip, Position, null,
                    Color.White, rotation + MathHelper.ToRadians(90), new Vector2(spriteStrip.Width / 2, spriteStrip.Height / 2),scale, SpriteEffects.None, 1);
            }
        }
        public void Draw(SpriteBatch spriteBatch, Vector2 scale)
        {
            if (Active)
            {
                if (scale.X == 0)
                {
                    scale.X = 1;
                }
                if (scale.Y == 0)
                {
                    scale.Y = 1;
                }
                // Same as the rotating overload but with no rotation at all, not even the
                // 90-degree offset.
                spriteBatch.Draw(spriteStrip, Position, null,
                    Color.White, 0, new Vector2(spriteStrip.Width / 2, spriteStrip.Height / 2), scale, SpriteEffects.None, 1);
            }
        }
    }
}
