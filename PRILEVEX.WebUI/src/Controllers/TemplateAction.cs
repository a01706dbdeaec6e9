/*
 * Lists the five actions known for templates, from Save to ChangeTemplate.
 */
namespace PRILEVEX.WebUI.Controllers
{
    public enum TemplateAction { Save, Reset, Preview, Edit, ChangeTemplate }
}
