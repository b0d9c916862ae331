// Example host: invokes a module as the portal does; a module that returns null (its answer to bad input)
// leaves its slot empty, any other failure stays an error.
using GALREVAN.PortalModules.Base.Business;
using Microsoft.AspNetCore.Mvc.ViewComponents;

namespace GALREVAN.PortalModules.Example
{
    public class ModuleInvokerFactory : IViewComponentInvokerFactory
    {
        private readonly IViewComponentFactory _viewComponentFactory;

        public ModuleInvokerFactory(IViewComponentFactory viewComponentFactory)
        {
            _viewComponentFactory = viewComponentFactory;
        }

        public IViewComponentInvoker CreateInstance(ViewComponentContext context) => new ModuleInvoker(_viewComponentFactory);
    }

    public class ModuleInvoker : IViewComponentInvoker
    {
        private readonly IViewComponentFactory _viewComponentFactory;

        public ModuleInvoker(IViewComponentFactory viewComponentFactory)
        {
            _viewComponentFactory = viewComponentFactory;
        }

        public async Task InvokeAsync(ViewComponentContext context)
        {
            var module = (BaseModuleComponent)_viewComponentFactory.CreateViewComponent(context);
            try
            {
                context.Arguments.TryGetValue("moduleViewModel", out var moduleViewModel);
                var result = await module.InvokeAsync((string)moduleViewModel);
                if (result != null)
                {
                    await result.ExecuteAsync(context);
                }
            }
            finally
            {
                await _viewComponentFactory.ReleaseViewComponentAsync(context, module);
            }
        }
    }
}
