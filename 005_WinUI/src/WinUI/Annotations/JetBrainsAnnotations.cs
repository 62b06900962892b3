/*
 * Declares marker attributes that code-analysis tooling reads from the program's metadata to learn
 * contracts about types, methods and parameters. None of them has behaviour; only
 * BaseTypeRequiredAttribute keeps any data. Each AttributeUsage setting limits where its attribute
 * may be placed, so a wrong target is a compile error.
 */
namespace WinUI.Annotations {
    using System;

    // ReSharper disable InheritdocConsiderUsage

    #pragma warning disable 1591
    #region JetBrains.Annotations

    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface,
        Inherited = true)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute { }

    /// <summary>
    /// The attribute marks itself with typeof(Attribute), so any class carrying it must be an
    /// attribute. AllowMultiple lets several required base types be stated by stacking the
    /// attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    [BaseTypeRequired(typeof(Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute {
        /// <summary>
        /// Wraps the single argument in a one-element array, so each instance holds exactly one
        /// type, and a null argument yields an array holding null.
        /// </summary>
        public BaseTypeRequiredAttribute(Type baseType) {
            BaseTypes = new[] { baseType };
        }

        /// <summary>
        /// The private setter means the array is assigned only by the constructor.
        /// </summary>
        public Type[] BaseTypes { get; private set; }
    }

    [MeansImplicitUse]
    public sealed class PublicAPIAttribute : Attribute {
        public PublicAPIAttribute() { }

        public PublicAPIAttribute(string comment) { }
    }

    [AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
    public sealed class InstantHandleAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method, Inherited = true)]
    public sealed class PureAttribute : Attribute { }

    #region ASP.NET MVC attributes

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcMasterAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]

    public sealed class AspMvcModelTypeAttribute : Attribute { }

    /// <summary>
    /// Derives from PathReferenceAttribute instead of Attribute, as AspMvcViewAttribute does, so it
    /// adds this usage restriction on top of that base.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute { }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class AspMvcSupressViewErrorAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcDisplayTemplateAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcEditorTemplateAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewAttribute : PathReferenceAttribute { }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class AspMvcActionSelectorAttribute : Attribute { }

    #endregion

    #region Razor attributes
    /// <summary>
    /// Indicates the usage of a Razor section.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
    public sealed class RazorSectionAttribute : Attribute { }
    #endregion

    #endregion
}
