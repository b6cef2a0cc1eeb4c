using System;
using System.ComponentModel.Design;

namespace eDLT.Annotations
{
	[Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default is 7 (Access 1, Assign 2, fixed-signature instantiation 4);
        /// InstantiatedNoFixedConstructorSignature (8) is left out.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>Only entity marked with attribute considered used</summary>
        Access = 1,

        /// <summary>Indicates implicit assignment to a member</summary>
		 Assign = 1 << 1,

		///<summary>
		///        Indicates implicit instantiation of a type with fixed constructor signature. 
		///        That means any unused constructor parameters will not be reported as such
		/// </summary>
		InstantiatedWithFixedConstructorSignature = 1 << 2,

        /// <summary>Indicates implicit instantiation of a type</summary>
 		InstantiatedNoFixedConstructorSignature = 1 << 3,
    }
    /// <summary>
    /// Specify what is considered used implicitly when marked with <see cref="MeansImplicitUseAttribute"/>
    /// or <see cref="UsedImplicitlyAttribute"/>.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default equals Itself (1); an enum member may refer to one declared after it.
        /// </summary>
        Default = Itself,
        Itself = 1,

        /// <summary>Members of entity marked with attribute are considered used</summary>
        Members = 1 << 1,

        /// <summary>Entity marked with attribute and all its members considered used</summary>
        WithMembers = Itself | Members
    }
}
