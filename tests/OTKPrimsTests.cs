/*
 * Renders one OTKPrims shape at a time in a 64 by 64 GameWindow under an orthographic view and one
 * light, then reads back a single pixel. The tests expect a bright surface at the sampled point
 * for each shape, and an unlit centre for a wire-frame cube.
 */
using System;
using OpenTK;
using OpenTK.Graphics.OpenGL;
using OpenTK_Primitives;
using Xunit;

public class OTKPrimsTests
{
    // Draws in a 64x64 window showing -1.6..1.6 on both axes, lit by Light0 from +Z, and
    // returns the red value of the pixel at (x, y).
    static byte RedAt(Action draw, double x, double y)
    {
        using (var window = new GameWindow(64, 64))
        {
            GL.Viewport(0, 0, 64, 64);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            GL.Ortho(-1.6, 1.6, -1.6, 1.6, -10, 10);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadIdentity();
            GL.Enable(EnableCap.DepthTest);
            GL.Enable(EnableCap.Lighting);
            GL.Enable(EnableCap.Light0);
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            draw();
            var pixel = new byte[4];
            // Each unit of the -1.6..1.6 range covers 20 pixels, so x = 0 reads pixel 32 and x =
            // 0.8 reads pixel 48. Rows count from the bottom, as in OpenGL.
            GL.ReadPixels((int)((x + 1.6) * 20), (int)((y + 1.6) * 20), 1, 1, PixelFormat.Rgba, PixelType.UnsignedByte, pixel);
            return pixel[0];
        }
    }

    [Theory]
    [InlineData("cube")]
    [InlineData("tetrahedron base")]
    [InlineData("sphere")]
    [InlineData("torus")]
    [InlineData("pipe")]
    [InlineData("cone")]
    public void SurfaceFacingTheLightIsBright(string primitive)
    {
        var prims = new OTKPrims();
        double x = 0, y = 0;
        Action draw;
        switch (primitive)
        {
            case "cube": draw = () => prims.Cube(); break;
            case "tetrahedron base": draw = () => { GL.Rotate(-90, 1, 0, 0); prims.Triangular(); }; break;
            case "sphere": draw = () => prims.Sphere(); break;
            // The torus is turned 90 degrees about x and sampled at x = 0.8 rather than at the
            // centre.
            case "torus": x = 0.8; draw = () => { GL.Rotate(90, 1, 0, 0); prims.Torus(); }; break;
            case "pipe": draw = () => prims.Pipe(); break;
            // Any other name, which here means the cone, samples y = -0.5, which is row 22 from
            // the bottom.
            default: y = -0.5; draw = () => prims.Cone(); break;
        }
        // A red value of 170 or more counts as bright.
        Assert.InRange(RedAt(draw, x, y), 170, 255);
    }

    [Fact]
    public void WireCubeLeavesTheCentreUnlit()
    {
        var prims = new OTKPrims();
        // With false the cube is drawn as a wire frame, so the centre pixel keeps the cleared
        // colour with red 0.
        Assert.Equal(0, RedAt(() => prims.Cube(false), 0, 0));
    }
}
