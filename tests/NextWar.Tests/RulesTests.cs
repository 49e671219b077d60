using Microsoft.Xna.Framework;
using Xunit;

namespace NextWar.Tests
{
    public class RulesTests
    {
        [Fact]
        public void AnimationLerpsHoldsAndFinishesOnItsControlPoints()
        {
            // Loose control points, given out of order, are sorted by tick.
            AnimationFloat lerp = new AnimationFloat(new ControlPoint<float>(10f, 20), new ControlPoint<float>(0f, 0));
            for (int i = 0; i <= 10; i++) lerp.Update();
            Assert.Equal(5f, lerp.Value, 3);
            Assert.False(lerp.Finished);
            for (int i = 0; i < 10; i++) lerp.Update();
            Assert.Equal(10f, lerp.Value);
            Assert.True(lerp.Finished);

            AnimationInt hold = new AnimationInt(new ControlPoint<int>(3, 0, TransitionType.None), new ControlPoint<int>(9, 10));
            for (int i = 0; i <= 9; i++) hold.Update();
            Assert.Equal(3, hold.Value);
            hold.Update();
            Assert.Equal(9, hold.Value);

            // Before the first control point's tick the value is left alone.
            AnimationFloat late = new AnimationFloat(new ControlPoint<float>(10f, 5), new ControlPoint<float>(20f, 15));
            late.Update();
            Assert.Equal(0f, late.Value);
        }

        [Fact]
        public void CursorToWorldAndBackThroughTheCamera()
        {
            GameCamera camera = new GameCamera { Position = new Vector2(384f, 330f), Zoom = 2f, Rotation = 30f };
            Vector2 world = camera.InverseTransformViewProjection(GameMath.InverseViewportTransform(new Vector2(700f, 200f)));
            Vector2 screen = GameMath.ToScreenSpace(world, camera);
            Assert.Equal(700f, screen.X, 2);
            Assert.Equal(200f, screen.Y, 2);
            Game.GameData = new GameData { MapTileSize = 64f };
            Assert.Equal(new Point(6, 5), GameMath.ToMapCoords(new Vector2(384f, 330f)));
        }

        [Fact]
        public void PlacementBoxesOverlapWhenTheyTouchButNotWhenApart()
        {
            // Building sizes are shrunk by one unit, so neighbouring tiles stay apart.
            Assert.True(GameMath.BoundingBoxIntersect(new Vector2(32f, 32f), new Vector2(64f), new Vector2(96f, 32f), new Vector2(64f)));
            Assert.False(GameMath.BoundingBoxIntersect(new Vector2(32f, 32f), new Vector2(63f), new Vector2(96f, 32f), new Vector2(63f)));
            // A selection box dragged up and left still holds what lies inside it.
            Assert.True(GameMath.InSelectionBox(new Vector2(100f, 100f), new Vector2(300f, 300f), new Vector2(200f, 200f), 10f));
            Assert.False(GameMath.InSelectionBox(new Vector2(100f, 100f), new Vector2(150f, 150f), new Vector2(200f, 200f), 10f));
            // Segments on one line meet only where they overlap.
            Assert.True(GameMath.LineIntersect(new Vector2(0f, 0f), new Vector2(10f, 10f), new Vector2(15f, 15f), new Vector2(5f, 5f)));
            Assert.False(GameMath.LineIntersect(new Vector2(0f, 0f), new Vector2(10f, 10f), new Vector2(20f, 20f), new Vector2(30f, 30f)));
        }
    }
}
