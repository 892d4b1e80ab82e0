// Stand-in for the DolDoc.Editor library (the DolDoc parser and renderer), which no registry
// serves. It reads no DolDoc commands and has no font: it draws each character of the document's
// text that is not blank as a solid black 8 x 8 block on the page colour, a row of cells a line,
// and blinks a red cursor in the first cell.
using System.IO;

namespace DolDoc.Editor
{
    public class Document
    {
        internal string[] Lines;
        internal Core.ViewerState Viewer;

        public void Refresh() => Viewer?.Draw();
    }

    public static class DocumentLoader
    {
        public static Document Load(Stream stream) => new Document { Lines = new StreamReader(stream).ReadToEnd().Split('\n') };
    }
}

namespace DolDoc.Editor.Core
{
    public enum EgaColor
    {
        Black, Blue, Green, Cyan, Red, Magenta, Brown, LightGray,
        DarkGray, LightBlue, LightGreen, LightCyan, LightRed, LightMagenta, Yellow, White
    }

    public class Pages
    {
        internal EgaColor Color;

        public void Clear(EgaColor color) => Color = color;
    }

    public class ViewerState
    {
        private readonly Rendering.IFrameBuffer _frameBuffer;
        private readonly Document _document;
        private readonly int _width;
        private readonly int _height;
        private bool _cursorOn;

        public ViewerState(Rendering.IFrameBuffer frameBuffer, Document document, int width, int height)
        {
            _frameBuffer = frameBuffer;
            _document = document;
            _width = width;
            _height = height;
            document.Viewer = this;
        }

        public Pages Pages { get; } = new Pages();

        public void Tick()
        {
            _cursorOn = !_cursorOn;
            Draw();
        }

        internal void Draw()
        {
            var lines = _document.Lines;
            var frame = new byte[_width * _height];
            for (int i = 0; i < frame.Length; i++)
            {
                int row = i / _width / 8, column = i % _width / 8;
                bool block = row < lines.Length && column < lines[row].Length && !char.IsWhiteSpace(lines[row][column]);
                frame[i] = (byte)(_cursorOn && row == 0 && column == 0 ? EgaColor.Red : block ? EgaColor.Black : Pages.Color);
            }
            _frameBuffer.Render(frame);
        }
    }
}

namespace DolDoc.Editor.Rendering
{
    public interface IFrameBuffer
    {
        void Render(byte[] data);
        void RenderPartial(int x, int y, int width, int height, byte[] data);
    }
}
