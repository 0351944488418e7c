// What the browser host's platform services call: a file download and the file chooser.
window.WebPlatform = {
    // Hands the bytes to the browser as a download named fileName.
    downloadFile: function (data, fileName, contentType) {
        const url = URL.createObjectURL(new Blob([data], { type: contentType }));
        const link = document.createElement("a");
        link.href = url;
        link.download = fileName;
        link.click();
        setTimeout(function () { URL.revokeObjectURL(url); }, 0);
    },

    // Opens the file chooser; resolves to { name, contentType, data (base64) }, or null on cancel.
    pickFile: function (accept) {
        return new Promise(function (resolve) {
            const input = document.createElement("input");
            input.type = "file";
            input.accept = accept;
            input.addEventListener("cancel", function () { resolve(null); });
            input.addEventListener("change", function () {
                const file = input.files[0];
                if (!file) {
                    resolve(null);
                    return;
                }
                const reader = new FileReader();
                reader.onload = function () {
                    resolve({
                        name: file.name,
                        contentType: file.type,
                        data: reader.result.substring(reader.result.indexOf(",") + 1)
                    });
                };
                reader.readAsDataURL(file);
            });
            input.click();
        });
    }
};
