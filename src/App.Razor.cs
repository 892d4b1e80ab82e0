/*
 * Draws a 640x480 canvas and, after each render, fetches the document named by the "file" query
 * parameter (DolDocOverview.DD if the parameter is absent). It loads the document into a
 * ViewerState that draws through a canvas frame buffer, then calls Tick every 200 ms from a timer.
 */
using DolDoc.BlazorHost;
using DolDoc.Editor;
using DolDoc.Editor.Core;
using DolDoc.Editor.Rendering;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.JSInterop;
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
namespace DolDoc.BlazorHost
{
    public class App : ComponentBase
    {
        [Inject] NavigationManager NavManager { get; set; }
        [Inject] HttpClient Http { get; set; }
        [Inject] IJSRuntime JSRuntime { get; set; }
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"container\">\r\n    <canvas width=\"640\" height=\"480\" id=\"the-canvas\"></canvas>\r\n</div>");
        }
        /// <summary>
        /// Runs after every render because firstRender is not checked, so each run loads the
        /// document again and starts one more timer.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            var uri = NavManager.ToAbsoluteUri(NavManager.Uri);
            var queryStrings = QueryHelpers.ParseQuery(uri.Query);
            // For a query of ?file=Intro.DD the request goes to /documents/Intro.DD; without the
            // key it goes to /documents/DolDocOverview.DD.
            var file = queryStrings.ContainsKey("file") ? queryStrings["file"].ToString() : "DolDocOverview.DD";
            using Stream documentResponse = await Http.GetStreamAsync($"/documents/{file}");
            IFrameBuffer frameBuffer = new Canvas2DFrameBuffer(JSRuntime);
            var document = DocumentLoader.Load(documentResponse);
            var viewerState = new ViewerState(frameBuffer, document, 640, 480);
            viewerState.Pages.Clear(EgaColor.White);
            document.Refresh();
            var timer = new System.Timers.Timer(200);
            timer.Elapsed += (object source, ElapsedEventArgs e) => {
                viewerState.Tick();
            };
            timer.Enabled = true;
        }
    }
}
