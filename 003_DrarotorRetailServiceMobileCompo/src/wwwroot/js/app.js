// Functions the component library invokes through IJSRuntime ("BlazorExtension.*").
window.BlazorExtension = {
    _backButtonHandler: null,
    _cameraStream: null,

    // DOMRect serialises through its toJSON: x, y, width, height, top, right, bottom, left.
    getBoundingClientRect: function (element) {
        return element.getBoundingClientRect();
    },

    selectText: function (element) {
        element.focus();
        if (typeof element.select === "function") {
            element.select();
            return;
        }
        var range = document.createRange();
        range.selectNodeContents(element);
        var selection = window.getSelection();
        selection.removeAllRanges();
        selection.addRange(range);
    },

    copyTextToClipboard: function (text) {
        if (navigator.clipboard && window.isSecureContext) {
            return navigator.clipboard.writeText(text);
        }
        var area = document.createElement("textarea");
        area.value = text;
        area.style.position = "fixed";
        area.style.opacity = "0";
        document.body.appendChild(area);
        area.select();
        document.execCommand("copy");
        document.body.removeChild(area);
    },

    // MainLayout hands itself over once it has rendered; a host (or a back gesture) then calls
    // BlazorExtension.sendBackButtonPressed() to reach MainLayout.OnSendBackButtonPressed.
    registerBackButtonHandler: function (dotNetReference) {
        BlazorExtension._backButtonHandler = dotNetReference;
    },

    sendBackButtonPressed: function () {
        if (BlazorExtension._backButtonHandler) {
            return BlazorExtension._backButtonHandler.invokeMethodAsync("OnSendBackButtonPressed");
        }
    },

    // Rear camera into the given <video>; one camera stream at a time.
    startCamera: async function (video) {
        BlazorExtension.stopCamera();
        var stream = await navigator.mediaDevices.getUserMedia({
            video: { facingMode: "environment", width: { ideal: 1280 }, height: { ideal: 720 } },
            audio: false
        });
        BlazorExtension._cameraStream = stream;
        video.srcObject = stream;
        await video.play();
    },

    stopCamera: function () {
        var stream = BlazorExtension._cameraStream;
        BlazorExtension._cameraStream = null;
        if (stream) {
            stream.getTracks().forEach(function (track) { track.stop(); });
        }
    },

    // The current frame scaled down to maxSize on its longer side, as RGBA bytes for ZXing.Net.
    getCameraFrame: function (video, maxSize) {
        if (!video || video.readyState < 2 || !video.videoWidth) {
            return null;
        }
        var scale = Math.min(1, maxSize / Math.max(video.videoWidth, video.videoHeight));
        var width = Math.round(video.videoWidth * scale);
        var height = Math.round(video.videoHeight * scale);
        var canvas = document.createElement("canvas");
        canvas.width = width;
        canvas.height = height;
        var context = canvas.getContext("2d", { willReadFrequently: true });
        context.drawImage(video, 0, 0, width, height);
        var imageData = context.getImageData(0, 0, width, height);
        return { width: width, height: height, data: new Uint8Array(imageData.data.buffer) };
    },

    // The current frame at full size as JPEG bytes.
    capturePhoto: async function (video) {
        var canvas = document.createElement("canvas");
        canvas.width = video.videoWidth;
        canvas.height = video.videoHeight;
        canvas.getContext("2d").drawImage(video, 0, 0);
        var blob = await new Promise(function (resolve) { canvas.toBlob(resolve, "image/jpeg", 0.9); });
        return new Uint8Array(await blob.arrayBuffer());
    }
};
