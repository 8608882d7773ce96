/*
 * Adds shortcuts to a binding creator that register a type as a single shared instance, either
 * under an interface or under the class itself.
 */
using Adic.Binding;

namespace Zalrelor.Sherlock.Support.Extension
{
    public static class BindingCreatorExtension
    {
        /// <summary>
        /// Binds requests for TInterface to one shared TClass instance; the constraint makes sure
        /// TClass can stand in for the interface it is bound under.
        /// </summary>
        public static IBindingCreator BindSingleton<TInterface, TClass>(this IBindingCreator creator)
            where TClass : class, TInterface
        {
            return creator.Bind<TInterface>().ToSingleton<TClass>();
        }

        /// <summary>
        /// Binds the class to one shared instance of itself.
        /// </summary>
        public static IBindingCreator BindSingleton<TClass>(this IBindingCreator creator)
            where TClass : class
        {
            return creator.Bind<TClass>().ToSingleton<TClass>();
        }
    }
}
