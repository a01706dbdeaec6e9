// The pages' client script (plain JavaScript): the buttons of Micro, forms posted in place and the AjaxResult JSON of
// ControllerWithUser {isError, viewData, doAjaxReload, ajaxErrorMessage, ajaxDoneMessage} / {isError, postUrl | redirectUrl}.
// A form of class "ajax-form" (or a grid's "modal-grid-form") is posted by XMLHttpRequest; its ".ajax-container" (or
// #content) is replaced by the answer's viewData. A link of class "ajax-link" loads its answer into #content.

// Micro.Button: a submit button clicks its hidden submit input, after the confirmation if it has one.
function ButtonConfirmation(isSubmit, inputId, message) {
    if (message && !confirm(message)) return false;
    if (isSubmit) document.getElementById(inputId).click();
    return false;
}

// Grid events (TelerikExtensions.MftGrid): the forms in the rows are posted by the submit listener below.
function PrepareAjaxGridForm() { }
function TelerikGridError(e) { ShowAjaxMessage(true, (e && e.XMLHttpRequest ? e.XMLHttpRequest.statusText : "") || "Error"); }

function ShowAjaxMessage(isError, text) {
    var box = document.querySelector(isError ? ".ajax-error-container" : ".ajax-message-container");
    if (!box || !text) return;
    box.querySelector(".ajax-message").textContent = text;
    box.className = box.className.replace(/\bhidden\b/, "");
}

function AjaxRequest(method, url, data, container) {
    var x = new XMLHttpRequest();
    x.open(method, url);
    x.setRequestHeader("X-Requested-With", "XMLHttpRequest");
    x.onload = function () {
        var r;
        try { r = JSON.parse(x.responseText); } catch (notJson) {
            // a whole page (a redirect followed, or a view with its errors) takes the window
            if (method === "GET") { location.href = url; return; }
            document.open(); document.write(x.responseText); document.close(); return;
        }
        if (r.isError) {
            if (r.postUrl != null) AjaxRequest("GET", "/" + r.postUrl.replace(/^\//, ""), null, container);
            else if (r.redirectUrl) location.href = r.redirectUrl;
            else location.reload();
            return;
        }
        if (r.doAjaxReload) { location.reload(); return; }
        if (r.viewData) ReplaceContainer(container, r.viewData);
        ShowAjaxMessage(true, r.ajaxErrorMessage);
        ShowAjaxMessage(false, r.ajaxDoneMessage);
    };
    x.send(data);
}

// Puts the html in place of the container (an .ajax-container) or into it (#content), and runs its scripts.
function ReplaceContainer(container, html) {
    var holder = document.createElement("div"), parent = container.parentNode, nodes = [];
    holder.innerHTML = html;
    if (!/\bajax-container\b/.test(container.className)) { container.innerHTML = ""; parent = container; container = null; }
    while (holder.firstChild) { nodes.push(holder.firstChild); parent.insertBefore(holder.firstChild, container); }
    if (container) parent.removeChild(container);
    nodes.forEach(function (node) {
        var scripts = node.querySelectorAll ? node.querySelectorAll("script") : [];
        Array.prototype.forEach.call(node.tagName === "SCRIPT" ? [node] : scripts, function (old) {
            var s = document.createElement("script");
            s.text = old.text;
            old.parentNode.replaceChild(s, old);
        });
    });
}

document.addEventListener("submit", function (e) {
    var form = e.target;
    if (!/\b(ajax-form|modal-grid-form)\b/.test(form.className)) return;
    e.preventDefault();
    var data = new FormData(form);
    if (e.submitter && e.submitter.name) data.append(e.submitter.name, e.submitter.value);
    var container = form.closest(".ajax-container") || document.getElementById("content") || document.body;
    AjaxRequest("POST", form.getAttribute("action") || location.href, data, container);
});

document.addEventListener("click", function (e) {
    var link = e.target.closest && e.target.closest("a.ajax-link");
    if (!link) return;
    e.preventDefault();
    AjaxRequest("GET", link.href, null, document.getElementById("content"));
});
