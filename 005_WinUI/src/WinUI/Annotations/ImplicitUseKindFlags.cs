using System;

namespace WinUI.Annotations
{
    [Flags]
    public enum ImplicitUseKindFlags
    {
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>
        /// Do not report private type members and local symbols as unused, if they are used dynamically via, for example, reflection.
        /// <seealso cref="ImplicitUseTargetFlags"/>
        /// </summary>
        Access = 1,

        /// <summary>
        /// Do not report initialization of fields and properties as redundant, if assigned dynamically via, for example, reflection.
        /// <seealso cref="ImplicitUseTargetFlags"/>
        /// </summary>
        Assign = 2,

        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>
        /// Do not report instantiation of marked type as redundant, no matter which constructor is selected.
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8,
    }

    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,

        /// <summary>
        /// Members of entity marked with attribute are considered used.
        /// </summary>
        Members = 2,

        /// <summary>
        /// Entity marked with attribute and all its members considered used.
        /// </summary>
        WithMembers = Itself | Members
    }
}
