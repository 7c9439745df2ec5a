/*
 * Holds one Type, given at construction and exposed as ContextClass.
 */
using System;

namespace DalveTro.Mvvm
{

    public class ContextDefineAttribute
    {
        public Type ContextClass { get; set; }

        public ContextDefineAttribute(Type type)
        {
            ContextClass = type;
        }
    }
}
