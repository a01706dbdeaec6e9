/*
 * Declares a model binder that reports which model types it handles.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace PRILEVEX.WebUI
{
    public interface IFilteredModelBinder : IModelBinder
    {
        bool IsMatch(Type modelType);
    }
}
