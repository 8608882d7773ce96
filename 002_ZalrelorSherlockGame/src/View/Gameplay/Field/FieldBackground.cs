/*
 * Builds one flat mesh for the playfield background: a background quad for each filled cell of the
 * inclusive startCell–endCell rectangle, plus border strips and inner and outer corner pieces
 * around each hole. A hole is a listed space or a cell of the one-cell ring just outside the
 * rectangle. SetData checks components and sprites, then PrepareMeshData scans the grid, and
 * RenderBorder and CheckOuterCorner decide which corners each hole needs. CreateQuad appends
 * geometry to the shared MeshBuildContext, which is then turned into the Mesh. The scratch list,
 * corner map and build context are reused across calls and emptied again, and all four sprites
 * must sit on one texture that the material samples.
 */
using System;
using System.Collections.Generic;
using Zalrelor.Sherlock.Game.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Component;
using Zalrelor.Sherlock.Game.Controller.Gameplay.Data;
using JetBrains.Annotations;
using UnityEngine;

namespace Zalrelor.Sherlock.Game.View.Gameplay.Field
{
    /// <summary>
    /// Requires a MeshFilter to receive the generated mesh and a MeshRenderer to draw it with the
    /// sprite material.
    /// </summary>
    [RequireComponent(typeof(MeshFilter))]
    [RequireComponent(typeof(MeshRenderer))]
    public class FieldBackground : View, IFieldBackground
    {
        [SerializeField]
        Sprite _background;
        [SerializeField]
        Sprite _border;
        [SerializeField]
        Sprite _innerCorner;
        [SerializeField]
        Sprite _outerCorner;

        /// <summary>
        /// Collects vertices, triangles, uvs and normals for one build; setting it to null in
        /// DoManagedDispose is what makes SetData report disposal.
        /// </summary>
        MeshBuildContext               _buildContext = new MeshBuildContext();
        /// <summary>
        /// Hole cells found during one PrepareMeshData scan, kept in scan order and emptied at the
        /// end of the build.
        /// </summary>
        List<Position>                 _buffer       = new List<Position>();
        /// <summary>
        /// Keyed by the OR of two RectEdge ids for one hole cell. A positive count marks an inner
        /// corner and a zero marks an outer corner.
        /// </summary>
        Dictionary<int, int>           _corners      = new Dictionary<int, int>();
        /// <summary>
        /// Created on the first successful build and reused by every later one.
        /// </summary>
        Material                       _material;

        public void SetData(Position startCell, Position endCell, IList<Position> spaces)
        {
            if (spaces == null)
            {
                throw new ArgumentNullException(nameof(spaces));
            }

            var buffer       = _buffer;
            var corners      = _corners;
            var buildContext = _buildContext;
            var meshFilter   = GetComponent<MeshFilter>();
            var meshRenderer = GetComponent<MeshRenderer>();

            if (meshFilter == null)
            {
                throw new InvalidOperationException("MeshFilter component not found.");
            }

            if (meshRenderer == null)
            {
                throw new InvalidOperationException("MeshRenderer component not found.");
            }

            // These fields are only null after DoManagedDispose, so a call after disposal fails
            // here instead of with a null reference.
            if (buildContext == null || corners == null || buffer == null)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }

            var border      = _border;
            var background  = _background;
            var innerCorner = _innerCorner;
            var outerCorner = _outerCorner;

            // One material with a single mainTexture draws every quad, so all sprites must share
            // that texture. Exactly four uvs means a full-rect sprite, which CreateQuad needs
            // because it reads uv[0] to uv[3].
            if (border == null || background == null || innerCorner == null || outerCorner == null
             || border.texture != background.texture || border.texture != innerCorner.texture || border.texture != outerCorner.texture
             || border.uv.Length != 4)
            {
                throw new InvalidOperationException("Sprites aren`t set, don`t share the same atlas or mesh type isn`t full rect.");
            }

            // Both bounds are inclusive, so start (0,0) and end (6,8) give width 7 and height 9.
            // An end before the start gives zero or less, and the mesh is removed instead of
            // built.
            var width  = endCell.x - startCell.x + 1;
            var height = endCell.y - startCell.y + 1;

            if (width > 0 && height > 0)
            {
                buildContext.Clear();

                PrepareMeshData(buildContext, buffer, corners, background, border, innerCorner, outerCorner, startCell, endCell, spaces);

                var mesh = buildContext.Generate();

                meshFilter.mesh = mesh;

                if (_material == null)
                {
                    // The texture is read from the background sprite, which the check above has
                    // tied to the same texture as the other three.
                    _material = new Material(Shader.Find("Sprites/Default")) { mainTexture = _background.texture };
                }

                meshRenderer.material = _material;

                // Empties the shared lists once the mesh is assigned, so the next SetData starts
                // from nothing.
                buildContext.Clear();
            }
            else
            {
                meshFilter.mesh = null;
            }
        }

        /// <summary>
        /// Pads the renderer's world-space bounds by 0.1 on every side, so x bounds 0..7.84 become
        /// -0.1..7.94. Without a renderer it returns an empty rect at the origin.
        /// </summary>
        public Rect GetHighlightRect()
        {
            var meshRenderer = GetComponent<MeshRenderer>();

            if (meshRenderer != null)
            {
                var bounds  = meshRenderer.bounds;
                var padding = 0.1f;

                return Rect.MinMaxRect(bounds.min.x - padding, bounds.min.y - padding, bounds.max.x + padding, bounds.max.y + padding);
            }

            return new Rect(0, 0, 0, 0);
        }

        /// <summary>
        /// Drops the sprites and scratch state and clears the filter's mesh. A later SetData then
        /// throws ObjectDisposedException.
        /// </summary>
        protected override void DoManagedDispose()
        {
            _buffer        = null;
            _border        = null;
            _corners       = null;
            _background    = null;
            _innerCorner   = null;
            _outerCorner   = null;
            _buildContext  = null;

            var filter = GetComponent<MeshFilter>();

            if (filter != null)
            {
                filter.mesh = null;
            }
        }

        /// <summary>
        /// First pass: adds a background quad for each filled cell and collects holes. Second pass:
        /// for each hole, adds border strips toward filled neighbours, then one corner quad per key
        /// left in corners.
        /// </summary>
        void PrepareMeshData(MeshBuildContext buildContext, List<Position> buffer, Dictionary<int, int> corners,
            Sprite background, Sprite border, Sprite innerCorner, Sprite outerCorner,
            Position startCell, Position endCell, IList<Position> spaces)
        {
            corners.Clear();
            buildContext.Clear();

            // Both constants serve as cell width and height in GetCellRect and as the background
            // quad size. deltaX and deltaY stay 0, so cells are not shifted.
            const float offset = 1.12f;
            const float step   = 1.12f;

            // Converts every sprite size to world units with the border sprite's pixelsPerUnit.
            // borderSize, the border sprite's width, is the strip thickness on all four edges.
            var pixelsPerUnit           = border.pixelsPerUnit;
            var rect                    = border.rect;
            var borderSize              = rect.width / pixelsPerUnit;
            var outerRect               = outerCorner.rect;
            var innerRect               = innerCorner.rect;
            var outerCornerSize         = outerRect.width / pixelsPerUnit;
            var outerCornerVSize        = outerRect.height / pixelsPerUnit;
            var innerCornerSize         = innerRect.width / pixelsPerUnit;
            var innerCornerVSize        = innerRect.height / pixelsPerUnit;
            var innerCornerSizeV        = new Vector2(innerCornerSize, innerCornerVSize);

            var deltaY = 0f;
            var deltaX = 0f;

            var uv = background.uv;

            // The ranges reach one cell past each side. The outer variable named y walks
            // Position.x and the inner x walks Position.y. The extra ring always fails HasCell and
            // becomes holes, so start (0,0) and end (1,1) scan 16 positions: 4 filled and 12 ring
            // holes.
            for (var y = startCell.x - 1; y <= endCell.x + 1; y++)
            {
                for (var x = startCell.y - 1; x <= endCell.y + 1; x++)
                {
                    var point = new Position(y, x);
                    if (IsHole(point, startCell, endCell, spaces))
                    {
                        buffer.Add(point);
                    }
                    else
                    {
                        var rct = GetCellRect(y, x, offset, step, deltaX, deltaY);
                        CreateQuad(buildContext, uv, rct.x, rct.y, offset, step);
                    }
                }
            }

            var top      = RectEdge.top;
            var left     = RectEdge.left;
            var right    = RectEdge.right;
            var bottom   = RectEdge.bottom;
            var topId    = top.id;
            var leftId   = left.id;
            var rightId  = right.id;
            var bottomId = bottom.id;

            // How far an outer corner reaches past the border strip. For an outer corner 0.3 wide
            // and a border 0.1 wide, sideSize is 0.2.
            var sideSize      = outerCornerSize - borderSize;
            var verticalSize  = outerCornerVSize - borderSize;
            var cornerDimens  = new Vector2(sideSize, verticalSize);
            var bufCount      = buffer.Count;

            for (var k = 0; k < bufCount; k++)
            {
                var point = buffer[k];
                var rr = GetCellRect(point.x, point.y, offset, step, deltaX, deltaY);

                // Reset for each hole so the keys describe only this cell's corners.
                corners.Clear();
                // Borders run first because they count inner corners; CheckOuterCorner then writes
                // zeros. The two never share a key: a counted key needs the dir neighbour filled,
                // an outer one needs it to be a hole.
                RenderBorder(buildContext, border, rr, point, left, corners, cornerDimens, innerCornerSizeV, borderSize, startCell, endCell, spaces);
                RenderBorder(buildContext, border, rr, point, right, corners, cornerDimens, innerCornerSizeV, borderSize, startCell, endCell, spaces);
                RenderBorder(buildContext, border, rr, point, top, corners, cornerDimens, innerCornerSizeV, borderSize, startCell, endCell, spaces);
                RenderBorder(buildContext, border, rr, point, bottom, corners, cornerDimens, innerCornerSizeV, borderSize, startCell, endCell, spaces);
                
                CheckOuterCorner(point, left, bottom, corners, startCell, endCell, spaces);
                CheckOuterCorner(point, right, bottom, corners, startCell, endCell, spaces);
                CheckOuterCorner(point, left, top, corners, startCell, endCell, spaces);
                CheckOuterCorner(point, right, top, corners, startCell, endCell, spaces);

                foreach (var kv in corners)
                {
                    Sprite corner;
                    float cornerSizeX, cornerSizeY;

                    var xsz = 0f;
                    var ysz = 0f;

                    var corner1 = kv.Key;

                    // A positive count means the hole has filled neighbours on both edges of this
                    // corner, so the inner piece is used. A zero from CheckOuterCorner selects the
                    // outer piece.
                    if (corners[corner1] > 0)
                    {
                        corner     = innerCorner;
                        cornerSizeX = innerCornerSize;
                        cornerSizeY = innerCornerVSize;
                    }
                    else
                    {
                        corner     = outerCorner;
                        cornerSizeX = outerCornerSize;
                        cornerSizeY = outerCornerVSize;

                        // Pushes the outer piece outward from the cell edge. With sideSize 0.2, a
                        // left corner starts 0.2 left of xMin and, for an outer piece 0.3 wide,
                        // ends at xMin + 0.1, overlapping the border width.
                        if ((corner1 & rightId) != 0) xsz += sideSize;
                        if ((corner1 & leftId) != 0) xsz -= sideSize;
                        if ((corner1 & bottomId) != 0) ysz -= verticalSize;
                        if ((corner1 & topId) != 0) ysz += verticalSize;
                    }

                    // Anchors on the cell edge named by the key. Top uses yMax and bottom uses
                    // yMin. After the bottom adjustment below, the quad drawn from ysz -
                    // cornerSizeY sits flush inside that edge.
                    if ((corner1 & topId) != 0) ysz += rr.yMax;
                    if ((corner1 & bottomId) != 0) ysz += rr.yMin;

                    if ((corner1 & leftId) != 0) xsz += rr.xMin;
                    if ((corner1 & rightId) != 0) xsz += rr.xMax;

                    var cuv = corner.uv;

                    // The corner art is used unmirrored for left+top. A right corner is shifted
                    // left by its own width and mirrored horizontally; a bottom corner is mirrored
                    // vertically through the uv swaps.
                    if ((corner1 & rightId) != 0)
                    {
                        xsz -= cornerSizeX;
                        Swap(cuv, 0, 1);
                        Swap(cuv, 2, 3);
                    }

                    if ((corner1 & bottomId) != 0)
                    {
                        ysz += cornerSizeY;
                        Swap(cuv, 0, 2);
                        Swap(cuv, 1, 3);
                    }

                    CreateQuad(buildContext, cuv, xsz, ysz - cornerSizeY, cornerSizeX, cornerSizeY);
                }
            }

            // Only cleared here, not at the start, so the next call relies on this to begin with
            // an empty list.
            buffer.Clear();
            corners.Clear();
        }

        /// <summary>
        /// Draws the strip of a hole cell along edge dir, and only when the neighbour across dir is
        /// a filled cell. Where the perpendicular neighbour is filled, the strip is shortened by
        /// the inner corner size and that corner key is counted. Where the perpendicular and
        /// diagonal neighbours are both holes, the strip stops short by the outer-corner overhang
        /// that the neighbouring hole draws there. Otherwise the strip runs to the cell edge to
        /// meet the next hole's strip.
        /// </summary>
        void RenderBorder(MeshBuildContext meshBuildContext, Sprite image, Rect cellRect, Position cellPoint, RectEdge dir, Dictionary<int, int> corners,
            Vector2 outerCornerBorderDelta, Vector2 innerCornerSize, float borderSize, Position startCell, Position endCell, IList<Position> spaces)
        {
            if (IsHole(cellPoint, dir, startCell, endCell, spaces))
            {
                return;
            }

            var uv = image.uv;

            // The horizontal branch places a strip along the top (yMax) or bottom (yMin) of the
            // cell; the other branch places one along the left or right.
            if (dir.isHorizontal)
            {
                float x;
                var   y = cellRect.yMin;
                float w;

                if (dir == RectEdge.top)
                {
                    y += cellRect.height - borderSize;
                    // Swapping uv 1 and 2 reflects the border art across a diagonal, so its
                    // width-wise pattern runs vertically in this full-width strip.
                    Swap(uv, 2, 1);
                }
                else
                {
                    // Swapping uv 0 and 3 reflects across the other diagonal, giving the bottom
                    // strip the opposite orientation of the top one.
                    Swap(uv, 0, 3);
                }

                x = cellRect.xMin;
                w = cellRect.width;

                // A filled cell to the right means an inner corner occupies this end, so the strip
                // gives up innerCornerSize.x there.
                if (!IsHole(cellPoint, RectEdge.right, startCell, endCell, spaces))
                {
                    w -= innerCornerSize.x;
                    var key = dir.id | RectEdge.right.id;

                    if (corners.ContainsKey(key))
                    {
                        corners[key]++;
                    }
                    else
                    {
                        corners[key] = 1;
                    }
                }
                else if (IsHole(cellPoint, RectEdge.right, dir, startCell, endCell, spaces))
                {
                    w -= outerCornerBorderDelta.x;
                }

                if (!IsHole(cellPoint, RectEdge.left, startCell, endCell, spaces))
                {
                    x += innerCornerSize.x;
                    w -= innerCornerSize.x;

                    var key = dir.id | RectEdge.left.id;

                    if (corners.ContainsKey(key))
                    {
                        corners[key]++;
                    }
                    else
                    {
                        corners[key] = 1;
                    }
                }
                else if (IsHole(cellPoint, RectEdge.left, dir, startCell, endCell, spaces))
                {
                    x += outerCornerBorderDelta.x;
                    w -= outerCornerBorderDelta.x;
                }

                CreateQuad(meshBuildContext, uv, x, y, w, borderSize);
            }
            else
            {
                float x;

                if (dir == RectEdge.left)
                {
                    x = cellRect.xMin;
                }
                else
                {
                    x = cellRect.xMax - borderSize;
                    // The border art is used as-is for the left edge and mirrored horizontally for
                    // the right.
                    Swap(uv, 0, 1);
                    Swap(uv, 2, 3);
                }

                var y = cellRect.yMin;
                var height = cellRect.height;

                // A filled cell below means an inner corner at the bottom end, so the strip starts
                // above it and is shortened to match.
                if (!IsHole(cellPoint, RectEdge.bottom, startCell, endCell, spaces))
                {
                    y += innerCornerSize.y;
                    height -= innerCornerSize.y;

                    var key = dir.id | RectEdge.bottom.id;

                    if (corners.ContainsKey(key))
                    {
                        corners[key]++;
                    }
                    else
                    {
                        corners[key] = 1;
                    }
                }
                else if (IsHole(cellPoint, RectEdge.bottom, dir, startCell, endCell, spaces))
                {
                    height -= outerCornerBorderDelta.y;
                    y      += outerCornerBorderDelta.y;
                }

                if (!IsHole(cellPoint, RectEdge.top, startCell, endCell, spaces))
                {
                    height -= innerCornerSize.y;

                    var key = dir.id | RectEdge.top.id;

                    if (corners.ContainsKey(key))
                    {
                        corners[key]++;
                    }
                    else
                    {
                        corners[key] = 1;
                    }
                }
                else if (IsHole(cellPoint, RectEdge.top, dir, startCell, endCell, spaces))
                {
                    height -= outerCornerBorderDelta.y;
                }

                CreateQuad(meshBuildContext, uv, x, y, borderSize, height);
            }
        }

        /// <summary>
        /// Appends one axis-aligned quad at z 0 with its lower-left corner at (x, y). Indices are
        /// offset by the current vertex count, so quads accumulate in one mesh.
        /// </summary>
        void CreateQuad(MeshBuildContext meshBuildContext, Vector2[] uv, float x, float y, float width, float height)
        {
            var uvs = meshBuildContext.uvs;
            var normals = meshBuildContext.normals;
            var vertices = meshBuildContext.vertices;
            var triangles = meshBuildContext.triangles;

            var count = vertices.Count;
            vertices.Add(new Vector3(x, y, 0));
            vertices.Add(new Vector3(x + width, y, 0));
            vertices.Add(new Vector3(x, y + height, 0));
            vertices.Add(new Vector3(x + width, y + height, 0));

            // Vertex order is lower-left, lower-right, upper-left, upper-right. Both triangles
            // wind clockwise when viewed from negative z, the side Unity treats as the front.
            triangles.Add(count);
            triangles.Add(count + 2);
            triangles.Add(count + 1);
            triangles.Add(count + 2);
            triangles.Add(count + 3);
            triangles.Add(count + 1);

            // uv[0] and uv[1] go to the upper vertices and uv[2] and uv[3] to the lower ones, with
            // even indices on the left. That is why swapping 0↔1 and 2↔3 mirrors horizontally and
            // swapping 0↔2 and 1↔3 mirrors vertically.
            uvs.Add(uv[2]);
            uvs.Add(uv[3]);
            uvs.Add(uv[0]);
            uvs.Add(uv[1]);
            
            normals.Add(-Vector3.forward);
            normals.Add(-Vector3.forward);
            normals.Add(-Vector3.forward);
            normals.Add(-Vector3.forward);
        }

        /// <summary>
        /// Position.y grows downward from the origin. With 1.12 for both sizes, cell (2,1) gives x
        /// 2.24 and y -2.24, spanning y -2.24 to -1.12, and cell (0,0) spans y -1.12 to 0.
        /// </summary>
        Rect GetCellRect(int cx, int cy, float cellWidth, float cellHeight, float dx, float dy)
        {
            return new Rect(cellWidth * cx - dx, dy - cellHeight * cy - cellHeight, cellWidth, cellHeight);
        }

        /// <summary>
        /// Marks an outer corner when both neighbours across dir and bDir are holes but the
        /// diagonal cell between them is filled.
        /// </summary>
        void CheckOuterCorner(Position point, RectEdge dir, RectEdge bDir, Dictionary<int, int> corners, Position startCell, Position endCell, [NotNull] IList<Position> spaces)
        {
            if (IsHole(point, dir, startCell, endCell, spaces) && IsHole(point, bDir, startCell, endCell, spaces) && !IsHole(point, dir, bDir, startCell, endCell, spaces))
            {
                corners[dir.id | bDir.id] = 0;
            }
        }

        bool IsHole(Position cPoint, RectEdge dir, Position startCell, Position endCell, [NotNull] IList<Position> spaces)
        {
            return IsHole(cPoint, dir, null, startCell, endCell, spaces);
        }

        /// <summary>
        /// Steps one cell along dir and, when bDir is given, one more along bDir, so two edges test
        /// the diagonal neighbour.
        /// </summary>
        bool IsHole(Position cPoint, RectEdge dir, RectEdge bDir, Position startCell, Position endCell, [NotNull] IList<Position> spaces)
        {
            cPoint = dir.OffsetPoint(cPoint, 1);

            if (bDir != null)
            {
                cPoint = bDir.OffsetPoint(cPoint, 1);
            }

            return IsHole(cPoint, startCell, endCell, spaces);
        }

        /// <summary>
        /// Anything outside the inclusive rectangle counts as a hole, as does any in-range cell
        /// listed in spaces.
        /// </summary>
        bool IsHole(Position value, Position startCell, Position endCell, [NotNull] IList<Position> spaces)
        {
            return !HasCell(value, startCell, endCell) || IsSpace(value, startCell, endCell, spaces);
        }

        /// <summary>
        /// All four bounds are inclusive.
        /// </summary>
        bool HasCell(Position value, Position startCell, Position endCell)
        {
            return value.x >= startCell.x &&
                   value.x <= endCell.x &&
                   value.y >= startCell.y &&
                   value.y <= endCell.y;
        }

        bool IsSpace(Position value, Position startCell, Position endCell, [NotNull] IList<Position> spaces)
        {
            // Listed spaces outside the rectangle are ignored by the range check before the list
            // is searched.
            return HasCell(value, startCell, endCell) && spaces.Contains(value);
        }

        /// <summary>
        /// Exchanges two entries in place; used on uv arrays to mirror or reflect a sprite on a
        /// quad.
        /// </summary>
        void Swap<T>(T[] list, int a, int b)
        {
            var tmp = list[a];
            list[a] = list[b];
            list[b] = tmp;
        }
    }

    /// <summary>
    /// Non-generic subclass of SerializableField, so FieldView can declare the background as a
    /// serialized field.
    /// </summary>
    [Serializable]
    public class FieldBackgroundField : SerializableField<FieldBackground, IFieldBackground>
    {
    }
}
