/*
 * Renders App with a fake HttpClient and a stubbed renderDolDoc JS call, then checks which
 * document path was fetched and the pixels of the first frame sent.
 */
using Bunit;
using DolDoc.Editor.Core;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace DolDoc.BlazorHost.Tests
{
    public class AppTests
    {
        private class DocumentHandler : HttpMessageHandler
        {
            public string Path;

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Path = request.RequestUri.AbsolutePath;
                // "A\n b" gives two lines, so cell (0,0) holds 'A', cell (1,1) holds 'b', and
                // cells (0,1) and (1,0) are blank.
                return Task.FromResult(new HttpResponseMessage { Content = new StringContent("A\n b") });
            }
        }

        [Theory]
        [InlineData("http://localhost/?file=Some.DD", "/documents/Some.DD")]
        [InlineData("http://localhost/", "/documents/DolDocOverview.DD")]
        public async Task ViewsTheDocumentInTheUrlAndRedrawsIt(string url, string path)
        {
            using var context = new BunitContext();
            var handler = new DocumentHandler();
            context.Services.AddSingleton(new HttpClient(handler) { BaseAddress = new Uri("http://localhost/") });
            var renderDolDoc = context.JSInterop.SetupVoid("renderDolDoc", _ => true);
            context.Services.GetRequiredService<NavigationManager>().NavigateTo(url);

            context.Render<App>();
            // Polls up to 100 times at 100 ms, about ten seconds, for a second render; the assert
            // below fails if it never arrives.
            for (int waited = 0; renderDolDoc.Invocations.Count < 2 && waited < 100; waited++)
            {
                await Task.Delay(100);
            }

            Assert.Equal(path, handler.Path);
            Assert.True(renderDolDoc.Invocations.Count >= 2);
            var frame = Assert.IsType<byte[]>(renderDolDoc.Invocations["renderDolDoc"][0].Arguments[0]);
            Assert.Equal(640 * 480, frame.Length);
            // Pixel (8,8) falls in cell row 1, column 1, the 'b'; the next two pixels fall in
            // blank cells and expect White; frame[0] being Black means the first frame shows no
            // red cursor.
            Assert.Equal((byte)EgaColor.Black, frame[8 * 640 + 8]);
            Assert.Equal((byte)EgaColor.White, frame[8 * 640]);
            Assert.Equal((byte)EgaColor.White, frame[8]);
            Assert.Equal((byte)EgaColor.Black, frame[0]);
        }
    }
}
