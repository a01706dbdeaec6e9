// The upload widget's page script (Views/Widget/Iframe), copied per widget to /Content/Widget/{guid}/ as its skin.
// Files are posted one by one to UploadFile and listed with a remove link (RemoveFile); Send and Discard post the
// form to Submit, whose answer sends the frame on (Url) or shows the form's fields again with their messages (Content).
var Widget = {
    post: function (url, data, done) {
        var x = new XMLHttpRequest();
        x.open("POST", url);
        x.onload = function () {
            var answer;
            try { answer = JSON.parse(x.responseText); } catch (notJson) { answer = { error: x.statusText }; }
            if (answer.Url) location.href = answer.Url; else done(answer);
        };
        x.send(data);
    },
    status: function (text) {
        document.getElementById("widget-status").textContent = text || "";
    },
    upload: function (input) {
        var form = input.form;
        Array.prototype.forEach.call(input.files, function (file) {
            var data = new FormData();
            data.append("file", file);
            Widget.status(form.getAttribute("data-uploading"));
            Widget.post(form.getAttribute("data-upload"), data, function (answer) {
                Widget.status(answer.fileId ? answer.message : answer.error || form.getAttribute("data-upload-error"));
                if (answer.fileId) Widget.listFile(answer.fileId, answer.name);
            });
        });
        input.value = "";
    },
    listFile: function (id, name) {
        var item = document.createElement("li"), list = document.getElementById("widget-files");
        item.setAttribute("data-id", id);
        item.textContent = name + " ";
        var remove = document.createElement("a");
        remove.href = "#";
        remove.textContent = list.getAttribute("data-remove-text");
        remove.onclick = function () { return Widget.remove(item); };
        item.appendChild(remove);
        list.appendChild(item);
    },
    remove: function (item) {
        var form = document.getElementById("widget-form"), data = new FormData();
        data.append("deleteId", item.getAttribute("data-id"));
        Widget.status(form.getAttribute("data-removing"));
        Widget.post(form.getAttribute("data-remove"), data, function (answer) {
            Widget.status(answer.message || answer.error);
            if (answer.message) item.parentNode.removeChild(item);
        });
        return false;
    },
    // Null characters are taken out of the form's values (the controller reads them unvalidated).
    submit: function (button, userAction) {
        var form = button.form, data = new FormData();
        Array.prototype.forEach.call(form.elements, function (field) {
            if (field.name && field.type !== "file" && (field.type !== "checkbox" || field.checked))
                data.append(field.name, field.value.replace(/\0/g, ""));
        });
        data.append("userAction", userAction);
        Widget.post(form.action, data, function (answer) {
            if (answer.Content) document.getElementById("widget-fields").innerHTML = answer.Content;
        });
        return false;
    }
};
