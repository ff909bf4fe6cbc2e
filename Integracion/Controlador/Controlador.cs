using System;
using System.Collections.Generic;
using System.Reflection;
using com.brimerel.fabricaSW.SAP.Componentes.Integracion.Modelo.VOs;

namespace com.brimerel.fabricaSW.SAP.Componentes.Integracion.Modelo.Controlador
{
    public static class Controlador
    {
        /// <summary>
        /// Fills unObjeto's Lista with the DI API objects reachable through the properties of the
        /// type that Tipo.Nombre names, and their own dependents in turn. A dependent is a property
        /// whose type is an interface of the same assembly; its Nombre is its parent's + "." + the
        /// property's name.
        /// </summary>
        public static TipoPropiedadVO
            ConsultarObjetosDependientes(TipoPropiedadVO unObjeto)
        {
            Type miTipo = Type.GetType(unObjeto.Tipo.Nombre, true);
            List<PropertyInfo> lasPropiedades = new List<PropertyInfo>(miTipo.GetProperties());
            foreach (Type miInterfaz in miTipo.GetInterfaces())
            {
                lasPropiedades.AddRange(miInterfaz.GetProperties());
            }

            foreach (PropertyInfo miPropiedad in lasPropiedades)
            {
                if (miPropiedad.PropertyType.IsInterface && miPropiedad.PropertyType.Assembly == miTipo.Assembly)
                {
                    TipoPropiedadVO unDependiente = new TipoPropiedadVO();
                    unDependiente.Nombre = unObjeto.Nombre + "." + miPropiedad.Name;
                    unDependiente.Tipo.Nombre = miPropiedad.PropertyType.AssemblyQualifiedName;
                    unDependiente.Tipo.NombrePropiedad = miPropiedad.PropertyType.Name;
                    unObjeto.Lista.Add(ConsultarObjetosDependientes(unDependiente));
                }
            }
            return unObjeto;
        }
    }
}
