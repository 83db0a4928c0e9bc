/*
 * Runs a fixed pool of 100 zParticles that each draw a fading letter Z. AddZParticles emits a
 * burst of ten, Update advances only in-use particles, and Draw renders each one once its delay
 * has run out. LoadContent must load the font before Draw is called.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace LandaNor
{
    class zParticleManager
    {
        SpriteFont zParticleFont;
        zParticles[] zs = new zParticles[100];

        public zParticleManager()
        {
            for (int i = 0; i < zs.Length; i++)
            {
                zs[i] = new zParticles();
            }
        }

        public void LoadContent(Game game)
        {
            zParticleFont = game.Content.Load<SpriteFont>("fonts\\zParticle");
        }

        /// <summary>
        /// Takes the first free slot and ends the loop by setting i past the end; if all 100 are in
        /// use, it reuses the one with the smallest remainingVisability.
        /// </summary>
        public void AddZParticle(Vector2 vLocation, float Speed, int VisabilityDelay)
        {
            bool didSpawn = false;
            int oldestParticleIndex = 0;
            for (int i = 0; i < zs.Length; i++)
            {
                if (zs[i].inUse == false)
                {
                    zs[i].Spawn(vLocation, Speed, VisabilityDelay);
                    didSpawn = true;
                    i = zs.Length;
                }
                else
                {
                    if (zs[oldestParticleIndex].remainingVisability > zs[i].remainingVisability)
                    {
                        oldestParticleIndex = i;
                    }
                }
            }
            if (didSpawn == false)
            {
                // No Unused particles found, so least visable of the list
                zs[oldestParticleIndex].Spawn(vLocation, Speed, VisabilityDelay);
            }
        }
        public void Update()
        {
            for (int i = 0; i < zs.Length; i++)
            {
                if (zs[i].inUse == true)
                {
                    zs[i].Update();
                }

            }
        }
        public void Draw(SpriteBatch spriteBatch, Vector2 drawOffset)
        {
            Vector2 vDrawLocation = new Vector2(0, 0);
            for (int i = 0; i < zs.Length; i++)
            {
                // Particles still counting down their delay stay hidden even though they are in
                // use.
                if (zs[i].inUse == true && zs[i].visabilityCountDown <= 0)
                {
                    vDrawLocation = zs[i].vLocation;
                    // Applies zoom, then offset, then truncates to whole pixels: X 100, zoom 2 and
                    // offset 10 give 210.
                    vDrawLocation.X = (int)(vDrawLocation.X * GlobalVariables.scopeZoom + drawOffset.X);
                    vDrawLocation.Y = (int)(vDrawLocation.Y * GlobalVariables.scopeZoom + drawOffset.Y);
                    Color maskColor = new Color(255, 255, 255);
                    // Fades the particle by scaling the white colour by remainingVisability out of
                    // 255; for example, 51 gives 0.2.
                    maskColor *= (float)zs[i].remainingVisability / 255;
                    spriteBatch.DrawString(zParticleFont, "Z", vDrawLocation,
                        maskColor);
                }

            }
        }

        internal void AddZParticles(Vector2 vZSpawnLocation)
        {
            float spawnSpeed = 0.02f;
            int visabilityDelay = 0;
            // Ten particles get speeds 0.02, 0.17 and so on up to 1.37, with delays 0, 5 and so on
            // up to 45, so the faster ones appear later.
            for (int i = 0; i < 10; i++)
            {
                AddZParticle(vZSpawnLocation,
                    spawnSpeed, visabilityDelay);
                spawnSpeed += 0.15f;
                visabilityDelay += 5;
            }

        }
    }
}
