/*
 * Draws a box, a tetrahedron, a sphere, a torus, a capped pipe and a cone with OpenTK's
 * immediate-mode GL calls, centred on the origin of the current model-view matrix. Each method
 * derives its corner or ring positions from its size arguments and sends them between GL.Begin and
 * GL.End. SorW true picks filled primitives with normals for lighting, and false picks line
 * primitives. The class holds no fields, so calls are independent, but every call needs a current
 * GL context and uses the caller's matrix, colour and lighting setup.
 */
using System;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using Boolean = System.Boolean;

namespace OpenTK_Primitives
{
    public class OTKPrims
    {
        /// <summary>
        /// Builds an axis-aligned box hor × ver × dep around the origin; for example, hor = 2 puts
        /// every x at ±1.
        /// </summary>
        public void Cube(Boolean SorW = true, double hor = 1, double ver = 1, double dep = 1)
        {
            // Indices 0–3 sit on the z = −dep/2 plane and 4–7 on z = +dep/2, with i and i+4
            // sharing the same x and y, which the edge and face tables rely on.
            double[][] vertex = new double[8][]
            {
                new double[3] { -hor / 2, -ver / 2, -dep / 2 },
                new double[3] { hor / 2, -ver / 2, -dep / 2 },
                new double[3] { hor / 2, ver / 2, -dep / 2 },
                new double[3] { -hor / 2, ver / 2, -dep / 2 },
                new double[3] { -hor / 2, -ver / 2, dep / 2 },
                new double[3] { hor / 2, -ver / 2, dep / 2 },
                new double[3] { hor / 2, ver / 2, dep / 2 },
                new double[3] { -hor / 2, ver / 2, dep / 2 }
            };

            // The first four edges close the back ring, the next four close the front ring, and
            // the last four join each corner i to i+4.
            int[][] edge = new int[12][]
            {
                new int[2] {0, 1},
                new int[2] {1, 2},
                new int[2] {2, 3},
                new int[2] {3, 0},
                new int[2] {4, 5},
                new int[2] {5, 6},
                new int[2] {6, 7},
                new int[2] {7, 4},
                new int[2] {0, 4},
                new int[2] {1, 5},
                new int[2] {2, 6},
                new int[2] {3, 7}
            };

            // Each row indexes vertex and pairs with the normal at the same index, so reordering
            // one table requires reordering the other.
            int[][] face = new int[6][]
            {
                new int[4] {0, 1, 2, 3},
                new int[4] {1, 5, 6, 2},
                new int[4] {5, 4, 7, 6},
                new int[4] {4, 0, 3, 7},
                new int[4] {4, 5, 1, 0},
                new int[4] {3, 2, 6, 7}
            };

            // Axis vectors are enough because every face of an axis-aligned box is perpendicular
            // to one axis, giving one flat normal per quad.
            Vector3[] normal = new Vector3[6]
            {
                -Vector3.UnitZ,
                 Vector3.UnitX,
                 Vector3.UnitZ,
                -Vector3.UnitX,
                -Vector3.UnitY,
                 Vector3.UnitY
            };

            /*** DRAW ***/
            GL.PushMatrix();

            // Filled mode sends 6 quads of 4 vertices, and wire mode sends 12 segments of 2
            // vertices, so each sends 24 vertices.
            if (SorW) // draw surface
            {
                GL.Begin(PrimitiveType.Quads);

                for (int i = 0; i < 6; i++)
                {
                    // GL keeps the current normal, so setting it once before a face's four
                    // vertices applies it to all of them.
                    GL.Normal3(normal[i]);
                    for (int j = 0; j < 4; j++)
                        GL.Vertex3(vertex[face[i][j]][0], vertex[face[i][j]][1], vertex[face[i][j]][2]);
                }

                GL.End();
            }
            else // draw wire
            {
                // Wire mode sends no normals, so the lines take whatever normal was current before
                // the call.
                GL.Begin(PrimitiveType.Lines);

                for (int i = 0; i < 12; i++)
                    for (int j = 0; j < 2; j++)
                        GL.Vertex3(vertex[edge[i][j]][0], vertex[edge[i][j]][1], vertex[edge[i][j]][2]);

                GL.End();
            }

            GL.PopMatrix();
        }

        /// <summary>
        /// With ratio 1 the four points form a regular tetrahedron; other ratios stretch or squash
        /// it along y while keeping the equilateral base.
        /// </summary>
        public void Triangular(Boolean SorW = true, double len = 1.225, double ratio = 1.0)
        {
            // semi_len is half an edge, putting the two back base corners at x = ±len/2.
            double semi_len = len / 2.0;
            // base_height is the height of the equilateral base triangle (len·sin 60°), and height
            // is the tetrahedron's apex height, scaled by ratio. With the defaults (len 1.225,
            // ratio 1), height = 1.225·√(2/3) ≈ 1.0.
            double base_height = len * Math.Sin(60 * Math.PI / 180.0);
            double height = len * ratio * Math.Sqrt(2.0 / 3.0);

            /*** VERTEX ***/
            double[][] vertex = new double[4][]
            {
                 new double[3] { 0, height * 2 / 3, 0 },
                 new double[3] { semi_len, -height / 3, -base_height / 3 },
                 new double[3] { -semi_len, -height / 3, -base_height / 3 },
                 new double[3] { 0, -height / 3, base_height * 2 / 3 }
            };

            /*** TETRA EDGE ***/
            int[][] edge = new int[6][]
            {
                new int[2] {0, 1}, 
                new int[2] {1, 2},
                new int[2] {2, 0},
                new int[2] {0, 3},
                new int[2] {3, 2},
                new int[2] {1, 3}
            };

            /*** SURFACE -> TRIANGLE FACE ***/
            int[][] face = new int[4][]
            {
                new int[3] {0, 1, 2},
                new int[3] {0, 2, 3},
                new int[3] {0, 3, 1},
                new int[3] {1, 3, 2}
            };

            // The apex sits at y = 2·height/3 and the base plane at −height/3. The base corners' z
            // values (−b/3, −b/3, 2b/3) average to zero, so the base centroid lies on the y axis.
            if (SorW) // SURFACE
            {
                GL.Begin(PrimitiveType.Triangles);

                Vector3 v1, v2, v3;

                // Each face normal is (v2−v1)×(v3−v1) in face order. For face {0,1,2} this gives
                // (0, 2·semi_len·b/3, −2·semi_len·height), which points up and toward −z, away
                // from the solid.
                for (int i = 0; i < 4; i++)
                {
                    // Values are cast to float because Vector3 is single precision, but the
                    // vertices themselves are still sent as doubles.
                    v1 = new Vector3((float) vertex[face[i][0]][0], (float) vertex[face[i][0]][1], (float) vertex[face[i][0]][2]);
                    v2 = new Vector3((float) vertex[face[i][1]][0], (float) vertex[face[i][1]][1], (float) vertex[face[i][1]][2]);
                    v3 = new Vector3((float) vertex[face[i][2]][0], (float) vertex[face[i][2]][1], (float) vertex[face[i][2]][2]);
                    GL.Normal3(Vector3.Normalize(Vector3.Cross(v2 - v1, v3 - v1)));

                    for (int j = 0; j < 3; j++)
                        GL.Vertex3(vertex[face[i][j]][0], vertex[face[i][j]][1], vertex[face[i][j]][2]);
                }

                GL.End();
            }
            else // wire frame
            {
                GL.Begin(PrimitiveType.Lines);

                for (int i = 0; i < 6; i++)
                {
                    // This overload is given the whole three-element array as x, y and z.
                    GL.Vertex3(vertex[edge[i][0]]);
                    GL.Vertex3(vertex[edge[i][1]]);
                }

                GL.End();
            }
        }

        /// <summary>
        /// Places points at x = r·cos(a)·cos(b), y = r·cos(a)·sin(b), z = r·sin(a), with b turning
        /// around the z axis.
        /// </summary>
        public void Sphere(Boolean SorW = true, double radius = 0.5, int slices = 36)
        {
            // This is 2π/slices; the default 36 gives 10° per step.
            double unitRadians = Math.PI / slices * 2;

            if (SorW)
            {
                GL.Begin(PrimitiveType.TriangleStrip);
            }
            else
            {
                GL.Begin(PrimitiveType.LineStrip);
            }

            // With slices = 36, i runs from −18 to 17, so angle a runs from −180° to 170° in 10°
            // steps.
            for (int i = -slices / 2; i < slices / 2; i++)
            {
                // j runs to slices inclusive, so each band ends at 360° on the same points where
                // it started and closes the seam.
                for (int j = 0; j <= slices; j++)
                {
                    // The normal is the position vector scaled to length 1.
                    Vector3d tmpVector = new Vector3d(radius * Math.Cos(unitRadians * i) * Math.Cos(unitRadians * j), radius * Math.Cos(unitRadians * i) * Math.Sin(unitRadians * j), radius * Math.Sin(unitRadians * i));

                    GL.Normal3(Vector3d.Normalize(tmpVector));
                    GL.Vertex3(tmpVector);

                    // The second point is one step lower in a, so the strip zigzags between two
                    // neighbouring rings.
                    tmpVector = new Vector3d(radius * Math.Cos(unitRadians * (i - 1)) * Math.Cos(unitRadians * j), radius * Math.Cos(unitRadians * (i - 1)) * Math.Sin(unitRadians * j), radius * Math.Sin(unitRadians * (i - 1)));

                    GL.Normal3(Vector3d.Normalize(tmpVector));
                    GL.Vertex3(tmpVector);
                }
            }

            // One Begin/End wraps every band, so consecutive bands are joined by the strip's own
            // triangles.
            GL.End();
        }

        /// <summary>
        /// Draws the ring as count × (count+1) small flat squares, each rotated into place, rather
        /// than as a single mesh.
        /// </summary>
        public void Torus(Boolean SorW = true, double r1 = 1.0, double r2 = 0.2, int count = 128)
        {
            if (!SorW)
                count = 32;
        
            // The cyan ambient material is set for both faces and stays in effect after the method
            // returns.
            GL.Material(MaterialFace.FrontAndBack, MaterialParameter.Ambient, Color4.Cyan);
            // This is the chord 2·r1·sin(θ/2) for θ = 360°/count; with r1 = 1 and count = 128, θ ≈
            // 2.81° and seg_w ≈ 0.049.
            double seg_w = (r1 * Math.Sqrt(2 * (1 - Math.Cos(Math.PI / 180 * (360f / count)))));

            for (int i = 0; i < count; i++)
            {
                GL.PushMatrix();
                
                // Rotating about y places segment i around the ring, and translating by r1 − r2
                // along z moves to the tube's centre line there.
                GL.Rotate((360f / count) * i, 0f, 1f, 0f);
                GL.Translate(0, 0, (r1 - r2));

                for (int j = 0; j <= count; j++)
                {
                    // There is no push inside this loop, so the x rotations add up: after j steps
                    // the square is turned j·360°/count around the tube. The count+1 passes make
                    // the last square land on the first.
                    GL.Rotate((360f / count), 1f, 0f, 0f);

                    if (SorW)
                    {
                        GL.Begin(PrimitiveType.Quads);
                    }
                    else
                    {
                        GL.Begin(PrimitiveType.LineStrip);
                    }

                    Vector3 v1 = new Vector3((float) (-seg_w / 2), (float) r2, (float) (seg_w / 2));
                    Vector3 v2 = new Vector3((float) ( seg_w / 2), (float) r2, (float) (seg_w / 2));
                    Vector3 v3 = new Vector3((float) ( seg_w / 2), (float) r2, (float)-(seg_w / 2));
                    
                    // All three corners share y = r2, so the cross product (0, seg_w², 0)
                    // normalises to local +Y, pointing away from the tube axis once rotated.
                    GL.Normal3(Vector3.Normalize(Vector3.Cross(v2 - v1, v3 - v1)));

                    GL.Vertex3(-seg_w / 2,  r2,  seg_w / 2);
                    GL.Vertex3( seg_w / 2,  r2,  seg_w / 2);
                    GL.Vertex3( seg_w / 2,  r2, -seg_w / 2);
                    GL.Vertex3(-seg_w / 2,  r2, -seg_w / 2);

                    GL.End();
                }

                // Popping restores the caller's matrix, so every ring segment starts from the same
                // frame and not from the previous one's rotations.
                GL.PopMatrix();
            }
        }

        /// <summary>
        /// Sweeps angle i from −π in steps of 0.1 rad. That is 63 slices, and the last one ends at
        /// about 3.158, just past π, overlapping the first.
        /// </summary>
        public void Pipe(Boolean SorW = true, double radius = 0.5, double length = 2.0)
        {
            double ang = 0.1;

            for (double i = -Math.PI; i <= Math.PI; i += ang)
            {
                if (SorW)
                {
                    GL.Begin(PrimitiveType.Quads);
                }
                else
                {
                    GL.Begin(PrimitiveType.LineStrip);
                }

                Vector3 v1 = new Vector3((float) (radius * Math.Cos(i)), (float) ( length / 2), (float) (radius * Math.Sin(i)));
                Vector3 v2 = new Vector3((float) (radius * Math.Cos(i)), (float) (-length / 2), (float) (radius * Math.Sin(i)));
                Vector3 v3 = new Vector3((float) (radius * Math.Cos(i + ang)), (float) (-length / 2), (float) (radius * Math.Sin(i + ang)));

                // The side normal is taken from the top-left, bottom-left and bottom-right corners
                // of this slice, crossed in the order that makes it point outward.
                GL.Normal3(Vector3.Normalize(Vector3.Cross(v3 - v1, v2 - v1)));

                // The side quad goes top-right, top-left, bottom-left, bottom-right around the
                // slice between angles i and i+ang.
                GL.Vertex3(radius * Math.Cos(i + ang),  length / 2, radius * Math.Sin(i + ang));
                GL.Vertex3(radius * Math.Cos(i), length / 2, radius * Math.Sin(i));
                GL.Vertex3(radius * Math.Cos(i), -length / 2, radius * Math.Sin(i));
                GL.Vertex3(radius * Math.Cos(i + ang), -length / 2, radius * Math.Sin(i + ang));

                GL.End();

                if (SorW)
                {
                    GL.Begin(PrimitiveType.Triangles);
                }
                else
                {
                    GL.Begin(PrimitiveType.LineStrip);
                }

                // The top cap is a fan of thin triangles from the centre, each with a fixed +Y
                // normal.
                GL.Normal3(Vector3.UnitY);
                GL.Vertex3(0, length / 2, 0);
                GL.Vertex3(radius * Math.Cos(i), length / 2, radius * Math.Sin(i));
                GL.Vertex3(radius * Math.Cos(i + ang), length / 2, radius * Math.Sin(i + ang));

                GL.End();

                if (SorW)
                {
                    GL.Begin(PrimitiveType.Triangles);
                }
                else
                {
                    GL.Begin(PrimitiveType.LineStrip);
                }

                // The bottom cap repeats the top's vertex order at −length/2 with the normal
                // flipped to −Y.
                GL.Normal3(-Vector3.UnitY);
                GL.Vertex3(0, -length / 2, 0);
                GL.Vertex3(radius * Math.Cos(i), -length / 2, radius * Math.Sin(i));
                GL.Vertex3(radius * Math.Cos(i + ang), -length / 2, radius * Math.Sin(i + ang));

                GL.End();
            }
        }

        /// <summary>
        /// The apex is at y = height/2 and the base disc at −height/2, swept in the same 63 slices
        /// of 0.1 rad as the pipe.
        /// </summary>
        public void Cone(Boolean SorW = true, double radius = 0.5, double height = 2.0)
        {
            double ang = 0.1;
            
            for (double i = -Math.PI; i <= Math.PI; i += ang)
            {
                if (SorW)
                {
                    // Each Begin receives six vertices, forming two triangles: the side face and
                    // one slice of the base.
                    GL.Begin(PrimitiveType.Triangles);
                }
                else
                {
                    GL.Begin(PrimitiveType.LineStrip);
                }

                Vector3 v1 = new Vector3((float) (radius * Math.Cos(i)), (float) (-height / 2), (float) (radius * Math.Sin(i)));
                Vector3 v2 = new Vector3((float) (radius * Math.Cos(i + ang)), (float) (-height / 2), (float) (radius * Math.Sin(i + ang)));

                // The two base rim points taken from the apex span this side face; their cross
                // product is its outward normal.
                Vector3 apex = new Vector3(0, (float) (height / 2), 0);
                GL.Normal3(Vector3.Normalize(Vector3.Cross(v2 - apex, v1 - apex)));

                GL.Vertex3(0, height / 2, 0);
                GL.Vertex3(radius * Math.Cos(i), -height / 2, radius * Math.Sin(i));
                GL.Vertex3(radius * Math.Cos(i + ang), -height / 2, radius * Math.Sin(i + ang));

                // GL allows changing the normal between vertices inside one Begin/End, so the base
                // triangle gets −Y while the side keeps its own normal.
                GL.Normal3(-Vector3.UnitY);
                GL.Vertex3(0, -height / 2, 0);
                GL.Vertex3(radius * Math.Cos(i), -height / 2, radius * Math.Sin(i));
                GL.Vertex3(radius * Math.Cos(i + ang), -height / 2, radius * Math.Sin(i + ang));

                GL.End();
            }
        }
    }
}
