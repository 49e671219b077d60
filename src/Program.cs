/*
 * Entry point: builds a Game, runs its loop until Run returns, then disposes it through the using
 * block, even if Run throws.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

#region HeaderInfo
	/// <name>Next War</name>
	/// <date>4/2/2017</date>
	/// <summary>
	/// An XNA RTS game.
	/// </summary>
#endregion
namespace NextWar
{
    static class Program
    {
        static void Main(string[] args)
        {
            using (Game game = new Game())
            {
                game.Run();
            }
        }
    }
}
