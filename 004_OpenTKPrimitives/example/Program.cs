/*
 * Opens a 960 by 480 OpenTK window that draws the six OTKPrims shapes twice, as surfaces in an
 * upper row and as wire frames in a lower row, each tilted by the same two rotations. OnLoad turns
 * on depth testing and one light. OnResize keeps an orthographic view 16 units wide. Main runs the
 * loop at 30 updates per second.
 */
using System;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

namespace OpenTK_Primitives
{
    class Program : GameWindow
    {
        OTKPrims prims = new OTKPrims();

        Program() : base(960, 480, GraphicsMode.Default, "OpenTK Primitives")
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            GL.Enable(EnableCap.DepthTest);
            GL.Enable(EnableCap.Lighting);
            GL.Enable(EnableCap.Light0);
        }

        protected override void OnResize(EventArgs e)
        {
            GL.Viewport(0, 0, Width, Height);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            // The vertical bounds scale with Height / Width so that units stay square: at 960 by
            // 480 the view spans -8..8 across and -4..4 up.
            GL.Ortho(-8, 8, -8.0 * Height / Width, 8.0 * Height / Width, -10, 10);
            GL.MatrixMode(MatrixMode.Modelview);
        }

        protected override void OnRenderFrame(FrameEventArgs e)
        {
            Action<bool>[] draw =
            {
                s => prims.Cube(s), s => prims.Triangular(s), s => prims.Sphere(s),
                s => prims.Torus(s), s => prims.Pipe(s), s => prims.Cone(s)
            };
            GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
            GL.LoadIdentity();
            // Surfaces in the upper row, wire frames in the lower one.
            for (int i = 0; i < 12; i++)
            {
                GL.PushMatrix();
                // Columns sit 2.5 units apart, from x = -6.25 to 6.25; e.g. i = 7 lands in column
                // 1 at x = -3.75, in the lower row at y = -2.
                GL.Translate(-6.25 + 2.5 * (i % 6), i < 6 ? 2 : -2, 0);
                GL.Rotate(20, 1, 0, 0);
                GL.Rotate(-30, 0, 1, 0);
                draw[i % 6](i < 6);
                GL.PopMatrix();
            }
            SwapBuffers();
        }

        [STAThread]
        static void Main()
        {
            using (var window = new Program())
            {
                window.Run(30);
            }
        }
    }
}
