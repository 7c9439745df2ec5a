/*
 * Attribute for classes only that just stores one Type, as AboutViewModel does with IAboutControl.
 */
using System;

namespace DalveTro.Mvvm
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ContextDefine: Attribute
    {
        public Type DeclareType { get; set; }
        public ContextDefine(Type declareType)
        {
            DeclareType = declareType;
        }

    }
}
