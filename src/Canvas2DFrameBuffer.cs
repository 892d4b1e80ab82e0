/*
 * Implements IFrameBuffer by sending each full frame to the JavaScript function renderDolDoc;
 * RenderPartial does nothing.
 */
using DolDoc.Editor.Core;
using DolDoc.Editor.Rendering;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;

namespace DolDoc.BlazorHost
{
    public class Canvas2DFrameBuffer : IFrameBuffer
    {
        IJSRuntime _runtime;
        public Canvas2DFrameBuffer(IJSRuntime runtime)
        {
            _runtime = runtime;
        }
        public void Render(byte[] data)
        {
            // The interop call is started with Task.Run and not awaited, so Render returns before
            // the frame is drawn.
            Task.Run(async () => {
                await _runtime.InvokeVoidAsync("renderDolDoc", data);
            });
        }

        public void RenderPartial(int x, int y, int width, int height, byte[] data)
        {
        }
    }
}
