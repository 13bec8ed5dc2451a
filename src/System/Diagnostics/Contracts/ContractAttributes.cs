/*
 * Declares two method-level code-contract marker attributes; because of Conditional on
 * CONTRACTS_FULL, applications of them are kept in compiled metadata only when that symbol is
 * defined.
 */
using System;

namespace System.Diagnostics.Contracts
{
    [System.Diagnostics.Conditional("CONTRACTS_FULL")]
    [System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = false)]
    sealed class ContractArgumentValidatorAttribute : System.Attribute
    {
        public ContractArgumentValidatorAttribute()
        { }   
    }
}

namespace System.Diagnostics.Contracts
{
    [System.Diagnostics.Conditional("CONTRACTS_FULL")]
    [System.AttributeUsage(System.AttributeTargets.Method, AllowMultiple = false)]
    sealed class ContractAbbreviatorAttribute : System.Attribute
    {
        public ContractAbbreviatorAttribute()
        { }
    }
}
