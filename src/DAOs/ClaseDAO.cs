/*
 * Generates the source of a wrapper class around one business object from the assembly named by
 * the "DI-API" app setting, compiles it to a DLL under the "LibreriasObjetos" folder, and lets
 * callers check whether that DLL already exists. CrearClase builds a Refly CodeDom namespace and
 * class from a ClaseVO. It resolves each field's object type through the stored procedure
 * pau_Buscar_Relacion and reflects over the matching SDK interface to decide which wrapper methods
 * to emit. It then walks the dependent-object tree returned by
 * Controlador.ConsultarObjetosDependientes through the recursive helpers, which turn that tree
 * into chains of name-matching if statements. The static Database handle is assigned at the start
 * of every CrearClase call and read only inside it.
 */
using System;

using Refly.CodeDom.Expressions;
using Refly.CodeDom.Statements;
using Refly.CodeDom;
using com.brimerel.fabricaSW.SAP.Componentes.GeneradorCodigo.Modelo.VOs;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using Refly.CodeDom.Collections;
using System.CodeDom;
using System.Reflection;
using System.Configuration;
using com.brimerel.fabricaSW.SAP.Componentes.Integracion.Modelo.Controlador;
using com.brimerel.fabricaSW.SAP.Componentes.Integracion.Modelo.VOs;
using Tree;
using System.CodeDom.Compiler;
using System.IO;

namespace com.brimerel.fabricaSW.SAP.Componentes.GeneradorCodigo.Modelo.DAOs
{
    using Controlador = com.brimerel.fabricaSW.SAP.Componentes.Integracion.Modelo.Controlador.Controlador;

    /// <summary>
    /// Holds only static members, so callers use it without an instance; BuscarClase and CrearClase
    /// are the entry points and the rest are helpers for CrearClase.
    /// </summary>
    class ClaseDAO
    {
        /// <summary>
        /// Backing field for BaseDeDatos; CrearClase replaces it with a fresh default database on
        /// each call before running its lookups, so no value carries meaning between calls.
        /// </summary>
        private static Database basededatos;
        private static Database BaseDeDatos
        {
            set { basededatos = value; }
            get { return basededatos; }
        }

        /// <summary>
        /// Returns the assembly-qualified name of the first non-enum type, in module and type
        /// order, whose simple name equals unObjeto exactly (case-sensitive), or an empty string
        /// when no type matches. The result goes into Tipo.Nombre, where Type.GetType later needs
        /// an assembly-qualified name to find a type outside the calling assembly and mscorlib.
        /// </summary>
        private static string BuscarNombreCompletoObjeto(string unObjeto)
        {
            try
            {
                // AssemblyName.GetAssemblyName only reads the identity from the file at the
                // configured path; Assembly.Load then loads by that identity through the normal
                // binding rules.
                Module[] losModulos = Assembly.Load(AssemblyName.GetAssemblyName(ConfigurationManager.AppSettings["DI-API"])).GetModules();
                foreach (Module miModulo in losModulos)
                {
                    foreach (Type miTipo in miModulo.GetTypes())
                    {
                        // Enums are skipped, so an enum sharing a simple name with a class or
                        // interface is never returned in its place.
                        if (!miTipo.IsEnum && miTipo.Name.Equals(unObjeto))
                        {
                            return miTipo.AssemblyQualifiedName;
                        }
                    }
                }
                // The empty string is returned rather than null, and callers store it without
                // checking.
                return "";
            }
            catch (Exception miExcepcion)
            {
                throw miExcepcion;
            }
        }

        /// <summary>
        /// Metodo que recibe un objeto y busca en su coleccion de objetos interna uno en particular
        /// </summary>
        /// <param name="unMetodo"></param>
        /// <param name="unBloqueTry"></param>
        /// <param name="unosObjetos"></param>
        /// <param name="unaPropiedad"></param>
        private static void AdicionarSiObtenerObjeto(MethodDeclaration unMetodo, TryCatchFinallyStatement unBloqueTry, TipoPropiedadVO unosObjetos, PropertyDeclaration unaPropiedad)
        {
            // Depth-first walk of the dependent-object tree. For each child it appends to the try
            // block a test of the generated method's first parameter against the child's full
            // Nombre that returns this.<property>.<suffix>. The suffix is everything after the
            // first dot: "Documents.Lines" has its dot at index 9, so Substring(10) gives "Lines".
            // A name with no dot gives IndexOf -1 and Substring(0), the whole name. Parents are
            // emitted before their children, and the first matching test returns.
            foreach (TipoPropiedadVO miObjeto in unosObjetos.Lista)
            {
                unBloqueTry.Try.Add(Stm.IfIdentity(Expr.Arg(unMetodo.Signature.Parameters[0]), Expr.Prim(miObjeto.Nombre)
                    ,new Statement[] {Stm.Return(
                       Expr.This.
                       Prop(unaPropiedad).
                       Prop(miObjeto.Nombre.Substring(miObjeto.Nombre.IndexOf(".") + 1)))}));

                // Recursion happens only for children that have their own Lista entries; leaves
                // end the walk.
                if (miObjeto.Lista.Count > 0)
                {
                    AdicionarSiObtenerObjeto(unMetodo, unBloqueTry, miObjeto, unaPropiedad);
                }
            }

        }

        /// <summary>
        /// Emits "if the name matches, call Add() on that sub-object" for each descendant whose
        /// interface exposes both SetCurrentLine and Add, which marks it as a line collection. The
        /// walk recurses whether or not the current child qualified, so line collections nested
        /// below other objects are still found.
        /// </summary>
        private static void AdicionarMetodoLinea(MethodDeclaration unMetodo, TryCatchFinallyStatement unBloqueTry, TipoPropiedadVO unosObjetos, PropertyDeclaration unaPropiedad)
        {
            foreach (TipoPropiedadVO miObjeto in unosObjetos.Lista)
            {
                // Precondition: each child's Tipo.Nombre must resolve through Type.GetType, and
                // that type must implement "I" + NombrePropiedad. Otherwise the member lookups
                // that follow run on null.
                Type interfaz = Type.GetType(miObjeto.Tipo.Nombre).GetInterface("I" + miObjeto.Tipo.NombrePropiedad);
                MethodInfo unMetodoSetCurrentLine = interfaz.GetMethod("SetCurrentLine");
                MethodInfo unMetodoAdd = interfaz.GetMethod("Add");

                // Both methods are required here, while SetMetodoLinea below requires only
                // SetCurrentLine, so the two generated dispatchers can cover different sets of
                // names.
                if (unMetodoSetCurrentLine != null && unMetodoAdd != null)
                {
                    ConditionStatement miIf = Stm.IfIdentity(Expr.Arg(unMetodo.Signature.Parameters[0]), Expr.Prim(miObjeto.Nombre));
                    miIf.TrueStatements.Add(
                       Expr.This.Prop(unaPropiedad).Prop(miObjeto.Nombre.Substring(miObjeto.Nombre.IndexOf(".") + 1)).Method("Add").Invoke());
                    unBloqueTry.Try.Add(miIf);
                }

                if (miObjeto.Lista.Count > 0)
                {
                    AdicionarMetodoLinea(unMetodo, unBloqueTry, miObjeto, unaPropiedad);
                }
            }


        }

        /// <summary>
        /// Same tree walk as AdicionarMetodoLinea. For every child whose interface has
        /// SetCurrentLine, it emits a call to SetCurrentLine passing the generated method's second
        /// parameter, the line number declared as unaLinea.
        /// </summary>
        private static void SetMetodoLinea(MethodDeclaration unMetodo, TryCatchFinallyStatement unBloqueTry, TipoPropiedadVO unosObjetos, PropertyDeclaration unaPropiedad)
        {
            foreach (TipoPropiedadVO miObjeto in unosObjetos.Lista)
            {
                Type interfaz = Type.GetType(miObjeto.Tipo.Nombre).GetInterface("I" + miObjeto.Tipo.NombrePropiedad);
                MethodInfo unMetodoSetCurrentLine = interfaz.GetMethod("SetCurrentLine");

                if (unMetodoSetCurrentLine != null)
                {
                    // Parameters[1] exists only because CrearClase declares unObjeto and unaLinea
                    // on the generated method before calling this helper.
                    ConditionStatement miIf = Stm.IfIdentity(Expr.Arg(unMetodo.Signature.Parameters[0]), Expr.Prim(miObjeto.Nombre));
                    miIf.TrueStatements.Add(
                       Expr.This.Prop(unaPropiedad).Prop(miObjeto.Nombre.Substring(miObjeto.Nombre.IndexOf(".") + 1)).Method("SetCurrentLine").Invoke(
                       Expr.Arg(unMetodo.Signature.Parameters[1])));
                    unBloqueTry.Try.Add(miIf);
                }

                if (miObjeto.Lista.Count > 0)
                {
                    SetMetodoLinea(unMetodo, unBloqueTry, miObjeto, unaPropiedad);
                }
            }


        }

        /// <summary>
        /// Metodo que busca campos de usuario dentro de los objetos que los soportan
        /// </summary>
        /// <param name="unMetodo"></param>
        /// <param name="unBloqueTry"></param>
        /// <param name="unosObjetos"></param>
        /// <param name="unaPropiedad"></param>
        /// <param name="unEnsamblado"></param>
        private static void AdicionarSiObtenerObjetoCampoUsuario(MethodDeclaration unMetodo, TryCatchFinallyStatement unBloqueTry, TipoPropiedadVO unosObjetos, PropertyDeclaration unaPropiedad, Assembly unEnsamblado)
        {
            // Unlike the other helpers, this one finds the interface by the fixed name
            // "SAPbobsCOM.I" + NombrePropiedad in the passed assembly rather than through
            // Tipo.Nombre. It emits a return of the sub-object's UserFields.Fields only for
            // interfaces that declare a UserFields property.
            foreach (TipoPropiedadVO miObjeto in unosObjetos.Lista)
            {
                // Assembly.GetType returns null for a name it cannot find, so every
                // NombrePropiedad in the tree must name an interface in that assembly.
                PropertyInfo unUserField = unEnsamblado.GetType("SAPbobsCOM.I" + miObjeto.Tipo.NombrePropiedad).GetProperty("UserFields");

                if (unUserField != null)
                {
                    unBloqueTry.Try.Add(Stm.IfIdentity(Expr.Arg(unMetodo.Signature.Parameters[0]), Expr.Prim(miObjeto.Nombre)
                        , new Statement[] {Stm.Return(
                       Expr.This.
                       Prop(unaPropiedad).
                       Prop(miObjeto.Nombre.Substring(miObjeto.Nombre.IndexOf(".") + 1)).
                       Prop("UserFields").
                       Prop("Fields"))}));

                }

                if (miObjeto.Lista.Count > 0)
                {
                    AdicionarSiObtenerObjetoCampoUsuario(unMetodo, unBloqueTry, miObjeto, unaPropiedad, unEnsamblado);
                }
            }

        }

        /// <summary>
        /// Metodo que busca una clase definida dentro de la libreria de SAP
        /// </summary>
        /// <param name="unaClase"></param>
        /// <returns></returns>
        public static Boolean BuscarClase(ClaseVO unaClase)
        {
            // Builds the same path that CrearClase compiles to, by plain concatenation: setting +
            // namespace + "\" + name + ".dll". With the setting "Libs\", namespace "Ventas" and
            // name "Pedido", it checks "Libs\Ventas\Pedido.dll". The setting therefore has to end
            // with a path separator.
            if (File.Exists(ConfigurationManager.AppSettings["LibreriasObjetos"]
                + unaClase.EspacioNombres + "\\"
                + unaClase.Nombre + ".dll"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Metodo que crea una clase
        /// </summary>
        /// <param name="unaClase"></param>
        /// <returns></returns>
        public static Boolean CrearClase(ClaseVO unaClase)
        {
            try
            {
                // The generated code names types such as ConexionVO, BoObjectTypes, Fields, INode,
                // List and PropiedadVO by simple name only, so the imports from ColeccionUsing
                // have to bring all of them into scope or compilation fails.
                NamespaceDeclaration unEspacioNombres = new NamespaceDeclaration(unaClase.EspacioNombres);
                foreach (string miUsing in unaClase.ColeccionUsing)
                {
                    unEspacioNombres.Imports.Add(miUsing);
                }


                ClassDeclaration miClaseSAP = unEspacioNombres.AddClass(unaClase.Nombre);

                // With no argument, Enterprise Library creates the database marked as default in
                // the configuration file.
                BaseDeDatos = DatabaseFactory.CreateDatabase();

                ConstructorDeclaration miConstructor = miClaseSAP.AddConstructor();

                // This single catch clause, which rethrows whatever System.Exception it catches,
                // is attached to every generated try block in the class.
                CatchClause miCatch = Stm.Catch("System.Exception", "miExcepcion");
                miCatch.Statements.Add(Stm.Throw(Expr.Arg(miCatch.LocalParam)));

                TryCatchFinallyStatement miBloqueTry = Stm.Try();

                String strNombreObjeto = "";

                // Each field yields a typed field plus a property in the generated class, and one
                // assignment in the constructor's try block.
                foreach (CampoVO unCampo in unaClase.Campos)
                {
                    // The stored procedure maps the field's Tipo to an object type name.
                    // ExecuteScalar yields null when no row comes back, and calling ToString on
                    // that fails, so every field type must have a relation row.
                    strNombreObjeto = BaseDeDatos.ExecuteScalar("pau_Buscar_Relacion", unCampo.Tipo).ToString();

                    FieldDeclaration unCampoSAP = miClaseSAP.AddField(strNombreObjeto, unCampo.Nombre);
                    // Every generated method below acts through miClaseSAP.Properties[0], the
                    // first property this loop adds. The interface checks, however, use the
                    // relation of the last field, so for a class with several fields these two can
                    // differ.
                    PropertyDeclaration unaPropiedad = miClaseSAP.AddProperty(unCampoSAP, true, true, true);
                    // MemberAttributes.Final keeps the generated property non-virtual.
                    unaPropiedad.Attributes |= MemberAttributes.Final;
                    Expression miCampoSAP = Expr.This.Prop(unaPropiedad);
                    // Every field is initialised from the same BoObjectTypes member, named after
                    // the class itself. ClaseVO.Nombre must therefore be a member of that enum, or
                    // the generated constructor does not compile.
                    Expression miObjetoNegocio = Expr.Cast(strNombreObjeto,
                        Expr.Type("ConexionVO").Prop("Compania").
                            Method("GetBusinessObject").Invoke(
                                    Expr.Type("BoObjectTypes").Field(unaClase.Nombre)));
                    miBloqueTry.Try.AddAssign(miCampoSAP, miObjetoNegocio);
                }

                miBloqueTry.CatchClauses.Add(miCatch);
                miConstructor.Body.Add(miBloqueTry);

                // The DI-API assembly is loaded again so its interfaces can be inspected by name.
                Assembly miAssembly = Assembly.Load(AssemblyName.GetAssemblyName(ConfigurationManager.AppSettings["DI-API"]));
                // strNombreObjeto holds the relation of the last field processed in the loop
                // above. With no fields it stays "", and the Substring below throws.
                Type unInterfazHeader = miAssembly.GetType("SAPbobsCOM.I" + strNombreObjeto);
                // Drops the last character to form the line-interface name: "Documents" becomes
                // "Document", so the lookup is "SAPbobsCOM.IDocument_Lines".
                String stringNombreLineaObjeto = strNombreObjeto.Substring(0, strNombreObjeto.Length - 1);
                Type unInterfazLinea = miAssembly.GetType("SAPbobsCOM.I" + stringNombreLineaObjeto + "_Lines");

                // Builds the generated error message as GetLastErrorCode() +
                // GetLastErrorDescription().
                BinaryOpOperatorExpression unaErrorDescripcion = new BinaryOpOperatorExpression(Expr.Type("ConexionVO").Prop("Compania").Method("GetLastErrorCode").Invoke(),
                        Expr.Type("ConexionVO").Prop("Compania").Method("GetLastErrorDescription").Invoke(), CodeBinaryOperatorType.Add);
                // Adding NewLine to the left operand puts a line break between the code and the
                // description in the thrown message.
                unaErrorDescripcion.Left += Expr.Type("Environment").Prop("NewLine");
                // A single declaration of the int miError is placed at the start of each
                // status-returning method, so each generated body declares its own local.
                VariableDeclarationStatement unaVariable = Stm.Var("System.Int32", "miError");

                // Each CRUD wrapper is emitted only when the header interface declares the method
                // of the same name. The generated body calls it on the first property, and any
                // result other than 0 throws an Exception with the error text built above.
                MethodInfo unMetodoAdicionar = unInterfazHeader.GetMethod("Add");
                if (unMetodoAdicionar != null)
                {
                    MethodDeclaration unAdicionar = miClaseSAP.AddMethod("Adicionar");
                    unAdicionar.Attributes |= (MemberAttributes.Public | MemberAttributes.Final);
                    unAdicionar.Body.Add(unaVariable);

                    // A fresh try statement is needed per generated method; only the catch clause
                    // is shared.
                    miBloqueTry = Stm.Try();

                    miBloqueTry.Try.AddAssign(Expr.Var(unaVariable), Expr.This.Prop(miClaseSAP.Properties[0]).Method("Add").Invoke());

                    miBloqueTry.Try.Add(Stm.IfNotIdentity(Expr.Var(unaVariable), Expr.Prim(0),
                        Stm.Throw("System.Exception", unaErrorDescripcion)));

                    miBloqueTry.CatchClauses.Add(miCatch);
                    unAdicionar.Body.Add(miBloqueTry);
                }

                MethodInfo unMetodoActualizar = unInterfazHeader.GetMethod("Update");
                if (unMetodoActualizar != null)
                {
                    MethodDeclaration unActualizar = miClaseSAP.AddMethod("Actualizar");
                    unActualizar.Attributes |= (MemberAttributes.Public | MemberAttributes.Final);
                    unActualizar.Body.Add(unaVariable);

                    miBloqueTry = Stm.Try();

                    miBloqueTry.Try.AddAssign(Expr.Var(unaVariable), Expr.This.Prop(miClaseSAP.Properties[0]).Method("Update").Invoke());

                    miBloqueTry.Try.Add(Stm.IfNotIdentity(Expr.Var(unaVariable), Expr.Prim(0),
                        Stm.Throw("System.Exception", unaErrorDescripcion)));


                    miBloqueTry.CatchClauses.Add(miCatch);
                    unActualizar.Body.Add(miBloqueTry);
                }

                
                // Remover is never generated for the object type "Documents", even when its
                // interface has Remove. The comparison is exact and case-sensitive.
                if (!strNombreObjeto.Equals("Documents"))
                {
                    MethodInfo unMetodoRemover = unInterfazHeader.GetMethod("Remove");
                    if (unMetodoRemover != null)
                    {
                        MethodDeclaration unRemover = miClaseSAP.AddMethod("Remover");
                        unRemover.Attributes |= MemberAttributes.Final;
                        unRemover.Body.Add(unaVariable);

                        miBloqueTry = Stm.Try();

                        miBloqueTry.Try.AddAssign(Expr.Var(unaVariable), Expr.This.Prop(miClaseSAP.Properties[0]).Method("Remove").Invoke());

                        miBloqueTry.Try.Add(Stm.IfNotIdentity(Expr.Var(unaVariable), Expr.Prim(0),
                            Stm.Throw("System.Exception", unaErrorDescripcion)));


                        miBloqueTry.CatchClauses.Add(miCatch);
                        unRemover.Body.Add(miBloqueTry);
                    }
                }

                MethodInfo unMetodoCancelar = unInterfazHeader.GetMethod("Cancel");
                if (unMetodoCancelar != null)
                {
                    MethodDeclaration unCancelar = miClaseSAP.AddMethod("Cancelar");
                    unCancelar.Attributes |= (MemberAttributes.Public | MemberAttributes.Final);
                    unCancelar.Body.Add(unaVariable);

                    miBloqueTry = Stm.Try();

                    miBloqueTry.Try.AddAssign(Expr.Var(unaVariable), Expr.This.Prop(miClaseSAP.Properties[0]).Method("Cancel").Invoke());

                    miBloqueTry.Try.Add(Stm.IfNotIdentity(Expr.Var(unaVariable), Expr.Prim(0),
                        Stm.Throw("System.Exception", unaErrorDescripcion)));

                    miBloqueTry.CatchClauses.Add(miCatch);
                    unCancelar.Body.Add(miBloqueTry);
                }

                MethodInfo unMetodoCerrar = unInterfazHeader.GetMethod("Close");
                if (unMetodoCerrar != null)
                {
                    MethodDeclaration unCerrar = miClaseSAP.AddMethod("Cerrar");
                    // Cerrar is generated as private, so only members of the generated class can
                    // call it.
                    unCerrar.Attributes |= (MemberAttributes.Private | MemberAttributes.Final);
                    unCerrar.Body.Add(unaVariable);

                    miBloqueTry = Stm.Try();

                    miBloqueTry.Try.AddAssign(Expr.Var(unaVariable), Expr.This.Prop(miClaseSAP.Properties[0]).Method("Close").Invoke());

                    miBloqueTry.Try.Add(Stm.IfNotIdentity(Expr.Var(unaVariable), Expr.Prim(0),
                        Stm.Throw("System.Exception", unaErrorDescripcion)));

                    miBloqueTry.CatchClauses.Add(miCatch);
                    unCerrar.Body.Add(miBloqueTry);
                }

                // The generated GetByKey returns the SDK GetByKey result as a bool directly, with
                // no error-code check.
                MethodInfo unMetodoLlave = unInterfazHeader.GetMethod("GetByKey");
                if (unMetodoLlave != null)
                {
                    MethodDeclaration unGetByKey = miClaseSAP.AddMethod("GetByKey");
                    unGetByKey.Attributes |= MemberAttributes.Final;
                    unGetByKey.Signature.ReturnType = new TypeTypeDeclaration(typeof(bool));

                    // Each SDK key parameter becomes a System.String parameter of the generated
                    // method, named "un" plus the SDK parameter name.
                    ParameterInfo[] losParametros = unMetodoLlave.GetParameters();
                    ParameterDeclaration[] miArreglo = new ParameterDeclaration[losParametros.Length];

                    miBloqueTry = Stm.Try();
                    for (int i = 0; i < losParametros.Length; i++)
                    {
                        miArreglo[i] = unGetByKey.Signature.Parameters.Add("System.String", "un" + losParametros[i].Name);
                        // For a non-string key, the generated body declares a local of the SDK
                        // parameter's type and fills it with that type's static Parse applied to
                        // the string argument, then swaps the parameter declarations used for the
                        // call.
                        if (losParametros[i].ParameterType.Name != "String")
                        {
                            VariableDeclarationStatement miVariableTemporal = Stm.Var(losParametros[i].ParameterType, "mi" + losParametros[i].Name);
                            miBloqueTry.Try.Add(miVariableTemporal);
                            miBloqueTry.Try.AddAssign(Expr.Var(miVariableTemporal), Expr.Type(losParametros[i].ParameterType).Method("Parse").Invoke(Expr.Arg(miArreglo[i])));
                            ParameterDeclaration miVariableModificada = unGetByKey.Signature.Parameters.Add("System.String", "mi" + losParametros[i].Name);
                            miArreglo.SetValue(miVariableModificada, i);
                            unGetByKey.Signature.Parameters.RemoveAt(i + 1);
                        }
                    }

                    // The SDK call receives the declarations collected in miArreglo as its
                    // arguments, in the SDK parameter order.
                    miBloqueTry.Try.Add(Stm.Return(Expr.This.Prop(miClaseSAP.Properties[0]).Method("GetByKey").Invoke(miArreglo)));
                    miBloqueTry.CatchClauses.Add(miCatch);
                    unGetByKey.Body.Add(miBloqueTry);
                }



                // Metodo que obtiene un objeto de la instancia
                TipoPropiedadVO losTiposObjetos = new TipoPropiedadVO();
                // The root of the dependent-object query is the last field's object type, with its
                // assembly-qualified name from BuscarNombreCompletoObjeto. The returned tree's
                // Lista children drive the dispatchers generated below.
                losTiposObjetos.Nombre = strNombreObjeto;
                losTiposObjetos.Tipo.Nombre = BuscarNombreCompletoObjeto(strNombreObjeto);
                TipoPropiedadVO losObjetosDependientes = Controlador.ConsultarObjetosDependientes(losTiposObjetos);

                // ObtenerObjeto maps an object name to the live SDK object. The root name returns
                // the first property itself, each dependent name returns its sub-object through
                // AdicionarSiObtenerObjeto, and any other name falls through to null.
                MethodDeclaration unObtenerObjeto = miClaseSAP.AddMethod("ObtenerObjeto");
                unObtenerObjeto.Attributes |= (MemberAttributes.Private | MemberAttributes.Final);
                ParameterDeclaration unaCadena = unObtenerObjeto.Signature.Parameters.Add("System.String", "unObjeto");

                unObtenerObjeto.Signature.ReturnType = new TypeTypeDeclaration(typeof(Object));
                miBloqueTry = Stm.Try();
                // The root test is emitted first, so it wins over any dependent with the same
                // name.
                miBloqueTry.Try.Add(Stm.IfIdentity(Expr.Arg(unaCadena), Expr.Prim(losObjetosDependientes.Nombre),
                    Stm.Return(Expr.This.Prop(miClaseSAP.Properties[0]))));

                AdicionarSiObtenerObjeto(unObtenerObjeto, miBloqueTry, losObjetosDependientes, miClaseSAP.Properties[0]);

                // Without this trailing return null, the generated method would have a path that
                // returns no value and would fail to compile.
                miBloqueTry.Try.Add(Stm.Return(Expr.Null));
                miBloqueTry.CatchClauses.Add(miCatch);

                unObtenerObjeto.Body.Add(miBloqueTry);

                // Metodo que obtiene un objeto de la instancia de los campos del usuario
                MethodDeclaration unObtenerObjetoCampoUsuario = miClaseSAP.AddMethod("ObtenerObjetoCampoUsuario");
                // ObtenerObjetoCampoUsuario follows the same dispatch shape but returns the Fields
                // collection of user fields. It yields null for the root when the header interface
                // lacks UserFields, and also for any unknown name.
                unObtenerObjetoCampoUsuario.Attributes |= (MemberAttributes.Private | MemberAttributes.Final);
                unaCadena = unObtenerObjetoCampoUsuario.Signature.Parameters.Add("System.String", "unObjeto");

                unObtenerObjetoCampoUsuario.Signature.ReturnType = new StringTypeDeclaration("Fields");
                
               

                miBloqueTry = Stm.Try();
                // The root entry is added only when the header interface itself has a UserFields
                // property; descendants are checked one by one inside the helper.
                PropertyInfo unCampoUsuario = unInterfazHeader.GetProperty("UserFields");
                if (unCampoUsuario != null)
                {
                    miBloqueTry.Try.Add(Stm.IfIdentity(Expr.Arg(unaCadena), Expr.Prim(losObjetosDependientes.Nombre),
                      Stm.Return(Expr.This.Prop(miClaseSAP.Properties[0]).Prop("UserFields").Prop("Fields"))));
                }

                AdicionarSiObtenerObjetoCampoUsuario(unObtenerObjetoCampoUsuario, miBloqueTry, losObjetosDependientes, miClaseSAP.Properties[0], miAssembly);

                miBloqueTry.Try.Add(Stm.Return(Expr.Null));
                miBloqueTry.CatchClauses.Add(miCatch);

                unObtenerObjetoCampoUsuario.Body.Add(miBloqueTry);

                /**
                 * Metodo que transforma un object en un ObjetoVO
                 */
                MethodDeclaration unGetPropiedades = miClaseSAP.AddMethod("GetPropiedades");
                // GetPropiedades copies values from the live SDK objects into the ObjetoVO tree.
                // It takes a node plus a list that collects one ObjetoVO per line, recurses into
                // child nodes, and returns the node's Tree.
                unGetPropiedades.Attributes |= MemberAttributes.Final;

                ParameterDeclaration unNodo = unGetPropiedades.Signature.Parameters.Add("INode<ObjetoVO>", "unosObjetos");
                ParameterDeclaration unNodoNuevo = unGetPropiedades.Signature.Parameters.Add("List<ObjetoVO>", "unosObjetosNuevos");
                unGetPropiedades.Signature.ReturnType = new StringTypeDeclaration("ITree<ObjetoVO>");

                miBloqueTry = Stm.Try();
                // In the generated code, miTipo is the first interface of the type named by
                // Data.NombreCompleto, and all property and method lookups use that interface.
                VariableDeclarationStatement miTipo = Stm.Var("Type", "miTipo");
                VariableDeclarationStatement miMethodInfoSetCurrentLine = Stm.Var("MethodInfo", "miMetodoSetCurrentLine");
                miBloqueTry.Try.Add(miTipo);
                miBloqueTry.Try.AddAssign(Expr.Var(miTipo),
                     Expr.Type("Type").Method("GetType").
                        Invoke(Expr.Arg(unNodo).Prop("Data").Prop("NombreCompleto")).Method("GetInterfaces").Invoke().Index(Expr.Prim(0)));

                // A non-null SetCurrentLine marks the node as a line collection; the branch at
                // miIfValueNotNull depends on it.
                miBloqueTry.Try.Add(miMethodInfoSetCurrentLine);
                miBloqueTry.Try.AddAssign(Expr.Var(miMethodInfoSetCurrentLine),
                    Expr.Var(miTipo).
                    Method("GetMethod").
                    Invoke(Expr.Prim("SetCurrentLine")));




                // The enumerator is declared with the concrete Dictionary<string, PropiedadVO>
                // value-collection type, so ObjetoVO.Propiedades must be exactly that dictionary
                // type.
                VariableDeclarationStatement miValueCollection = Stm.Var("Dictionary<string, PropiedadVO>.ValueCollection.Enumerator", "miEnumerador");


                // Generated inner loop: for every PropiedadVO it fills Valor, either from a user
                // field or from the SDK property of the same name.
                IterationStatement miLoop = Stm.While(Expr.Var(miValueCollection).Method("MoveNext").Invoke());
                VariableDeclarationStatement miPropiedadVO = Stm.Var("PropiedadVO", "miPropiedad");
                miLoop.Statements.Add(miPropiedadVO);
                miLoop.Statements.AddAssign(Expr.Var(miPropiedadVO), Expr.Var(miValueCollection).Prop("Current"));


                VariableDeclarationStatement miVariablePropiedadNormal = Stm.Var("PropertyInfo", "miPropiedadCampo");

                StatementCollection paquetePropertyNormal = new StatementCollection();
                StatementCollection paqueteFalso = new StatementCollection();

                paqueteFalso.Add(miVariablePropiedadNormal);
                // For ordinary properties, the value is read by reflection,
                // miTipo.GetProperty(Nombre).GetValue(ObtenerObjeto(TipoObjeto.TipoObjeto), null).
                // The property name must exist on the interface, or GetProperty returns null.
                paqueteFalso.Add(new AssignStatement(Expr.Var(miVariablePropiedadNormal), Expr.Var(miTipo).Method("GetProperty").Invoke(Expr.Var(miPropiedadVO).Prop("Nombre"))));
                paqueteFalso.Add(new AssignStatement(Expr.Var(miPropiedadVO).Prop("Valor"),
                    Expr.Var(miVariablePropiedadNormal).Method("GetValue").Invoke(Expr.This.Method("ObtenerObjeto").
                        Invoke(Expr.Arg(unNodo).Prop("Data").Prop("TipoObjeto").Prop("TipoObjeto")), Expr.Null)));


                // Solo para Campos de Usuario
                ConditionStatement miIf = Stm.If(Expr.Var(miPropiedadVO).Prop("TipoPropiedad").Prop("Nombre").Method("Equals").
                    Invoke(Expr.Type("TipoPropiedadVO").Prop("TiposObjetos").Prop("CampoUsuario").Method("ToString").Invoke()),
                    Stm.Assign(Expr.Var(miPropiedadVO).Prop("Valor"), Expr.This.Method("ObtenerObjetoCampoUsuario").
                        Invoke(Expr.Arg(unNodo).Prop("Data").Prop("TipoObjeto").Prop("TipoObjeto")).Method("Item").
                    Invoke(Expr.Var(miPropiedadVO).Prop("Nombre")).Prop("Value")));

                // User-field properties are matched by comparing TipoPropiedad.Nombre with the
                // string form of the CampoUsuario enum member, and are read through
                // ObtenerObjetoCampoUsuario(...).Item(Nombre).Value. Every other property takes
                // this reflection branch.
                miIf.FalseStatements.AddRange(paqueteFalso);
                miLoop.Statements.Add(miIf);


                // Line collections take the true branch, which reads each line. Other objects take
                // the false branch, which fills the node's own properties once.
                ConditionStatement miIfValueNotNull = Stm.IfNotNull(Expr.Var(miMethodInfoSetCurrentLine));

                
                VariableDeclarationStatement miPropertyInfo = Stm.Var("PropertyInfo", "miPropiedadContador");
                Expression miConversion = Expr.Type("Convert");
                VariableDeclarationStatement miVO = Stm.Var("ObjetoVO", "miObjeto");
                VariableDeclarationStatement miContador = Stm.Var("System.Int32", "miContador");
                miIfValueNotNull.TrueStatements.Add(miVO);
                miIfValueNotNull.TrueStatements.Add(miPropertyInfo);
                miIfValueNotNull.TrueStatements.Add(miContador);
                miIfValueNotNull.TrueStatements.AddAssign(Expr.Var(miPropertyInfo),
                    Expr.Var(miTipo).Method("GetProperty").
                    Invoke(Expr.Prim("Count")));
                // The generated code reads the line count through reflection on the SDK object's
                // Count property and converts it with Convert.ToInt32.
                miIfValueNotNull.TrueStatements.AddAssign(Expr.Var(miContador), miConversion.Method("ToInt32").
                    Invoke(Expr.Var(miPropertyInfo).Method("GetValue").
                    Invoke(Expr.This.Method("ObtenerObjeto").
                    Invoke(Expr.Arg(unNodo).Prop("Data").Prop("TipoObjeto").Prop("TipoObjeto"))
                    , Expr.Null)));



                BinaryOpOperatorExpression miResta = new BinaryOpOperatorExpression(Expr.Var(miContador), Expr.Prim(1), CodeBinaryOperatorType.Subtract);
                BinaryOpOperatorExpression miCondicion = new BinaryOpOperatorExpression(Expr.Var(miContador), Expr.Prim(0), CodeBinaryOperatorType.GreaterThanOrEqual);

                miIfValueNotNull.TrueStatements.AddAssign(Expr.Var(miContador), miResta);
                IterationStatement miDoBucle = Stm.While(miCondicion);

                    
                // For each line, a copy of the node's Data is made before the line is positioned,
                // so the values read below go into the copy.
                miDoBucle.Statements.AddAssign(Expr.Var(miVO),
                    Expr.Arg(unNodo).
                        Prop("Data").
                        Method("Copiar").
                        Invoke());


                // Esto es solo para las cajas de seleccion
                miDoBucle.Statements.AddAssign(Expr.Arg(unNodo).Prop("Data").Prop("EsPlantilla"), Expr.True);

                TypeTypeDeclaration miTipoDeclaracion = new TypeTypeDeclaration(typeof(Object));
                // SetCurrentLine is called by reflection on the object returned by ObtenerObjeto,
                // with an argument array built from the counter, so the property reads that follow
                // see that line.
                miDoBucle.Statements.Add(
                    Expr.Var(miMethodInfoSetCurrentLine).Method("Invoke").
                          Invoke(Expr.This.Method("ObtenerObjeto").
                          Invoke(Expr.Arg(unNodo).Prop("Data").Prop("TipoObjeto").Prop("TipoObjeto")), 
                          Expr.NewArray(miTipoDeclaracion, Expr.Var(miContador))));


                miDoBucle.Statements.Add(miValueCollection);
                // The property loop enumerates the copy's Propiedades, not the node's, so the
                // node's own Data keeps its template values.
                miDoBucle.Statements.AddAssign(Expr.Var(miValueCollection), Expr.Var(miVO).Prop("Propiedades").Prop("Values").Method("GetEnumerator").Invoke());
                miDoBucle.Statements.Add(miLoop);


                // The filled copy is appended to the caller's list, and the variable is cleared
                // before the next line.
                miDoBucle.Statements.Add(Expr.Arg(unNodoNuevo).Method("Add").Invoke(Expr.Var(miVO)));
                miDoBucle.Statements.AddAssign(Expr.Var(miVO), Expr.Null);

                // Child nodes are visited inside the per-line loop, after SetCurrentLine, so
                // nested collections are read once per parent line. The same foreach statement
                // also ends the false branch.
                ForEachStatement miLoopHijos = Stm.ForEach("INode<ObjetoVO>", "miNodo", Expr.Arg(unNodo).Prop("DirectChildren").Prop("Nodes"), false);
                miLoopHijos.Body.Add(Expr.This.Method("GetPropiedades").Invoke(miLoopHijos.Local,Expr.Arg(unNodoNuevo)));
                miDoBucle.Statements.Add(miLoopHijos);
                
                miDoBucle.Statements.AddAssign(Expr.Var(miContador), miResta);
                

                miIfValueNotNull.TrueStatements.Add(miDoBucle);
                // Non-line objects get their own enumerator over the node's Propiedades and reuse
                // the same generated loop statement.
                miIfValueNotNull.FalseStatements.Add(miValueCollection);
                miIfValueNotNull.FalseStatements.AddAssign(Expr.Var(miValueCollection),
                 Expr.Arg(unNodo).Prop("Data").Prop("Propiedades").Prop("Values").Method("GetEnumerator").Invoke());
                miIfValueNotNull.FalseStatements.Add(miLoop);
                miIfValueNotNull.FalseStatements.Add(miLoopHijos);


                // Whichever branch runs, the generated method then returns the node's Tree.
                miBloqueTry.Try.Add(miIfValueNotNull);


                /**
                 * Para Tree
                 */
                miBloqueTry.Try.Add(Stm.Return(Expr.Arg(unNodo).Prop("Tree")));
                miBloqueTry.CatchClauses.Add(miCatch);
                unGetPropiedades.Body.Add(miBloqueTry);

                /** metodo que determina si un objeto tiene objetos en su interior */

                TipoPropiedadVO unTipoPropiedadObjeto = new TipoPropiedadVO();
                // The dependent-object tree is requested again from the same root, for the line
                // dispatchers below.
                unTipoPropiedadObjeto.Nombre = strNombreObjeto;
                unTipoPropiedadObjeto.Tipo.Nombre = BuscarNombreCompletoObjeto(strNombreObjeto);
                TipoPropiedadVO miTipoPropiedadObjetoVO = Controlador.ConsultarObjetosDependientes(unTipoPropiedadObjeto);

                // AdicionarLineas(string) is private and returns nothing. If no descendant has
                // both Add and SetCurrentLine, its body is an empty try block.
                MethodDeclaration unAdicionarLineas = miClaseSAP.AddMethod("AdicionarLineas");
                unAdicionarLineas.Attributes |= (MemberAttributes.Private | MemberAttributes.Final);
                unAdicionarLineas.Signature.Parameters.Add("System.String", "unObjeto");
                miBloqueTry = Stm.Try();

                AdicionarMetodoLinea(unAdicionarLineas, miBloqueTry, miTipoPropiedadObjetoVO, miClaseSAP.Properties[0]);

                miBloqueTry.CatchClauses.Add(miCatch);
                unAdicionarLineas.Body.Add(miBloqueTry);

                /* Metodo que llama a un objeto en una clases padre */

                MethodDeclaration unSetMetodoLinea = miClaseSAP.AddMethod("SetMetodoLinea");
                unSetMetodoLinea.Attributes |= (MemberAttributes.Private | MemberAttributes.Final);
                // Declaration order matters: the SetMetodoLinea helper reads Parameters[0] as the
                // object name and Parameters[1] as the line number.
                unSetMetodoLinea.Signature.Parameters.Add("System.String", "unObjeto");
                unSetMetodoLinea.Signature.Parameters.Add("System.Int32", "unaLinea");
                miBloqueTry = Stm.Try();

                SetMetodoLinea(unSetMetodoLinea, miBloqueTry, miTipoPropiedadObjetoVO, miClaseSAP.Properties[0]);


                miBloqueTry.CatchClauses.Add(miCatch);
                unSetMetodoLinea.Body.Add(miBloqueTry);


                /**
                 * Metodo Para actualizar campos usuario
                 */

                MethodDeclaration unActualizarCampoUsuario = miClaseSAP.AddMethod("ActualizarCampoUsuario");
                // ActualizarCampoUsuario writes the fixed value "Replica_" into the user field
                // "U_Fuente" of the object named by the node's TipoObjeto.TipoObjeto. That object
                // must have user fields, since a null Fields makes the generated Item call fail.
                unActualizarCampoUsuario.Attributes |= (MemberAttributes.Public | MemberAttributes.Final);
                unNodo = unActualizarCampoUsuario.Signature.Parameters.Add("INode<ObjetoVO>", "unosObjetos");
                miBloqueTry = Stm.Try();
                miBloqueTry.Try.AddAssign(Expr.This.Method("ObtenerObjetoCampoUsuario").
                    Invoke(Expr.Arg(unNodo).Prop("Data").Prop("TipoObjeto").Prop("TipoObjeto")).Method("Item").Invoke(Expr.Prim("U_Fuente")).Prop("Value"), Expr.Prim("Replica_"));


                miBloqueTry.CatchClauses.Add(miCatch);
                unActualizarCampoUsuario.Body.Add(miBloqueTry);

                /**
                 * Metodo que coloca las propiedades dentro del objeto
                 */
                MethodDeclaration unSetPropiedades = miClaseSAP.AddMethod("SetPropiedades");
                // SetPropiedades copies values from the ObjetoVO tree back into the SDK objects,
                // then returns true once the whole subtree has been visited.
                unSetPropiedades.Attributes |= MemberAttributes.Final;
                unNodo = unSetPropiedades.Signature.Parameters.Add("INode<ObjetoVO>", "unosObjetos");
                unSetPropiedades.Signature.ReturnType = new TypeTypeDeclaration(typeof(Boolean));

                VariableDeclarationStatement miMethodSetCurrentLine = Stm.Var("MethodInfo", "miMetodoSet");

                // The generated body starts with the same interface and SetCurrentLine lookups as
                // GetPropiedades, then creates an enumerator over the node's Propiedades.
                miBloqueTry = Stm.Try();
                miBloqueTry.Try.Add(miMethodSetCurrentLine);
                miBloqueTry.Try.Add(miMethodInfoSetCurrentLine);
                miBloqueTry.Try.Add(miTipo);
                miBloqueTry.Try.AddAssign(Expr.Var(miTipo),
                     Expr.Type("Type").Method("GetType").
                        Invoke(Expr.Arg(unNodo).Prop("Data").Prop("NombreCompleto")).Method("GetInterfaces").Invoke().Index(Expr.Prim(0)));

                miBloqueTry.Try.AddAssign(Expr.Var(miMethodInfoSetCurrentLine), Expr.Var(miTipo).Method("GetMethod").Invoke(Expr.Prim("SetCurrentLine")));

                miBloqueTry.Try.Add(miValueCollection);
                miBloqueTry.Try.AddAssign(Expr.Var(miValueCollection), Expr.Arg(unNodo).Prop("Data").Prop("Propiedades").Prop("Values").Method("GetEnumerator").Invoke());

                // Booleans are tested through ToString, which yields "True" or "False". Nodes
                // flagged EsPlantilla by GetPropiedades are skipped here, while their children are
                // still visited.
                Expression miExprEntidadVacia = Expr.Arg(unNodo).Prop("Data").Prop("EsPlantilla").Method("ToString").Invoke().Method("Equals").Invoke(Expr.Prim("False"));
                ConditionStatement unIfEntidad = Stm.If(miExprEntidadVacia);

                // For a line collection whose Data.Actualizar is true, SetMetodoLinea positions
                // the SDK object on Data.NumeroLinea before any property is written.
                Expression miExprEntidadActualizar = Expr.Arg(unNodo).Prop("Data").Prop("Actualizar").Method("ToString").Invoke().Method("Equals").Invoke(Expr.Prim("True"));
                ConditionStatement unIfActualizar = Stm.If(miExprEntidadActualizar);

                ConditionStatement unIfSetMetodoLinea = Stm.IfNotNull(Expr.Var(miMethodInfoSetCurrentLine));
                unIfSetMetodoLinea.TrueStatements.Add(Expr.This.Method("SetMetodoLinea").Invoke(Expr.Arg(unNodo).Prop("Data").Prop("TipoObjeto").Prop("TipoObjeto"), Expr.Arg(unNodo).Prop("Data").Prop("NumeroLinea")));
                unIfActualizar.TrueStatements.Add(unIfSetMetodoLinea);

                unIfEntidad.TrueStatements.Add(unIfActualizar);

                miLoop = Stm.While(Expr.Var(miValueCollection).Method("MoveNext").Invoke());
                miLoop.Statements.Add(miPropiedadVO);

                miLoop.Statements.AddAssign(Expr.Var(miPropiedadVO), Expr.Var(miValueCollection).Prop("Current"));

                paquetePropertyNormal = new StatementCollection();
                paquetePropertyNormal.Add(miVariablePropiedadNormal);
                // The generated code recomputes the interface from NombreCompleto for each
                // property rather than reusing miTipo, with the same result.
                paquetePropertyNormal.Add(new AssignStatement(Expr.Var(miVariablePropiedadNormal),
                    Expr.Type("Type").Method("GetType").
                        Invoke(Expr.Arg(unNodo).Prop("Data").Prop("NombreCompleto")).Method("GetInterfaces").Invoke().Index(Expr.Prim(0)).
                        Method("GetProperty").Invoke(Expr.Var(miPropiedadVO).Prop("Nombre"))));
                // Properties without a setter give a null GetSetMethod, and the guard below skips
                // them, so read-only SDK properties are never written.
                paquetePropertyNormal.Add(new AssignStatement(Expr.Var(miMethodSetCurrentLine),Expr.Var(miVariablePropiedadNormal).Method("GetSetMethod").Invoke()));

                Expression miMetodoObtenerSetValue = Expr.Var(miVariablePropiedadNormal).Method("SetValue").Invoke(
                       Expr.This.Method("ObtenerObjeto").
                       Invoke(Expr.Arg(unNodo).Prop("Data").Prop("TipoObjeto").Prop("TipoObjeto"))
                       , Expr.Var(miPropiedadVO).Prop("Valor"), Expr.Null);

                ConditionStatement miIfSetValueNormal = Stm.IfNotNull(Expr.Var(miMethodSetCurrentLine));
                miIfSetValueNormal.TrueStatements.Add(miMetodoObtenerSetValue);

                paquetePropertyNormal.Add(miIfSetValueNormal);

                // User fields are recognised by the same CampoUsuario string comparison used in
                // GetPropiedades and are written through Fields.Item(Nombre).Value.
                miExprEntidadVacia = Expr.Var(miPropiedadVO).Prop("TipoPropiedad").Prop("Nombre").Method("ToString").Invoke().
                    Method("Equals").Invoke(Expr.Type("TipoPropiedadVO").Prop("TiposObjetos").Prop("CampoUsuario").Method("ToString").Invoke());
                ConditionStatement unIfCampoUsuario = Stm.If(miExprEntidadVacia,
                    Stm.Assign(Expr.This.Method("ObtenerObjetoCampoUsuario").Invoke(Expr.Arg(unNodo).Prop("Data").Prop("TipoObjeto").Prop("TipoObjeto")).Method("Item").
                    Invoke(Expr.Var(miPropiedadVO).Prop("Nombre")).Prop("Value"), Expr.Var(miPropiedadVO).Prop("Valor")));

                unIfCampoUsuario.FalseStatements.AddRange(paquetePropertyNormal);

                miLoop.Statements.Add(unIfCampoUsuario);

                // The generated write loop runs only for non-template nodes, after the optional
                // line positioning.
                unIfEntidad.TrueStatements.Add(miLoop);


                /**
                 *Para las cajas de seleccion
                 */
                ConditionStatement unIfAdicionarLineas = Stm.IfNotNull(Expr.Var(miMethodInfoSetCurrentLine));
                // After the properties are written, a line collection whose Data.Adicionar is true
                // gets AdicionarLineas, so the new line's values are already set when Add is
                // called.
                miExprEntidadActualizar = Expr.Arg(unNodo).Prop("Data").Prop("Adicionar").Method("ToString").Invoke().Method("Equals").Invoke(Expr.Prim("True"));
                unIfActualizar = Stm.If(miExprEntidadActualizar);
                unIfActualizar.TrueStatements.Add(
                    Expr.This.Method("AdicionarLineas").Invoke(Expr.Arg(unNodo).Prop("Data").Prop("TipoObjeto").Prop("TipoObjeto"))
                );

                unIfAdicionarLineas.TrueStatements.Add(unIfActualizar);

                unIfEntidad.TrueStatements.Add(unIfAdicionarLineas);
                miBloqueTry.Try.Add(unIfEntidad);

                // Children are visited after the node's own writes, whether or not the node was a
                // template.
                miLoopHijos = Stm.ForEach("INode<ObjetoVO>", "miNodo", Expr.Arg(unNodo).Prop("DirectChildren").Prop("Nodes"), false);
                miLoopHijos.Body.Add(Expr.This.Method("SetPropiedades").Invoke(miLoopHijos.Local));
                miBloqueTry.Try.Add(miLoopHijos);

                miBloqueTry.Try.Add(Stm.Return(Expr.True));
                miBloqueTry.CatchClauses.Add(miCatch);
                unSetPropiedades.Body.Add(miBloqueTry);

                /// Se colocan campos de usuario

                MethodDeclaration unMetodoCampoUsuario = miClaseSAP.AddMethod("ObtenerCamposUsuario");
                unMetodoCampoUsuario.Attributes |= MemberAttributes.Final;
                // ObtenerCamposUsuario lists the user fields of the named object as
                // TipoPropiedadVO entries marked CampoUsuario.
                ParameterDeclaration miCadena = unMetodoCampoUsuario.Signature.Parameters.Add("System.String", "unObjeto");
                unMetodoCampoUsuario.Signature.ReturnType = new StringTypeDeclaration("List<TipoPropiedadVO>");
                VariableDeclarationStatement miContadorCampoUsuario = Stm.Var("System.Int32", "miContador");
                VariableDeclarationStatement miLista = Stm.Var("List<TipoPropiedadVO>", "miListaTipoPropiedades");
                
                unMetodoCampoUsuario.Body.Add(miContadorCampoUsuario);
                unMetodoCampoUsuario.Body.Add(miLista);


                VariableDeclarationStatement unaPropiedadUserField = Stm.Var("Fields","misCampos");
                unMetodoCampoUsuario.Body.Add(unaPropiedadUserField);
                unMetodoCampoUsuario.Body.AddAssign(Expr.Var(miLista), Expr.New("List<TipoPropiedadVO>"));
                // If the name is unknown, or the object has no user fields,
                // ObtenerObjetoCampoUsuario returns null. The IfNotNull guard below then turns
                // that into an empty list rather than an error.
                unMetodoCampoUsuario.Body.AddAssign(Expr.Var(unaPropiedadUserField), Expr.This.Method("ObtenerObjetoCampoUsuario").Invoke(Expr.Arg(miCadena)));

                BinaryOpOperatorExpression miCondicionCampos = new BinaryOpOperatorExpression(Expr.Var(miContadorCampoUsuario), Expr.Var(unaPropiedadUserField).Prop("Count"), CodeBinaryOperatorType.LessThan);
                BinaryOpOperatorExpression miSumaCampos = new BinaryOpOperatorExpression(Expr.Var(miContadorCampoUsuario), Expr.Prim(1), CodeBinaryOperatorType.Add);

                // Fields are indexed from 0 to Count - 1 through Item.
                IterationStatement miLoopCampos = Stm.For(
                    Stm.Assign(Expr.Var(miContadorCampoUsuario), Expr.Prim(0)), miCondicionCampos,
                    Stm.Assign(Expr.Var(miContadorCampoUsuario), miSumaCampos));

                VariableDeclarationStatement miTipoPropiedadVO = Stm.Var("TipoPropiedadVO", "miTipo");
                VariableDeclarationStatement miFieldTipoPropiedadVO = Stm.Var("Field", "miCampo");
                miLoopCampos.Statements.Add(miTipoPropiedadVO);
                miLoopCampos.Statements.Add(miFieldTipoPropiedadVO);
                miLoopCampos.Statements.AddAssign(Expr.Var(miTipoPropiedadVO), Expr.New("TipoPropiedadVO"));
                miLoopCampos.Statements.AddAssign(Expr.Var(miFieldTipoPropiedadVO), Expr.Var(unaPropiedadUserField).Method("Item").Invoke(Expr.Var(miContadorCampoUsuario)));
                miLoopCampos.Statements.AddAssign(Expr.Var(miTipoPropiedadVO).Prop("Nombre"),
                    Expr.Var(miFieldTipoPropiedadVO).Prop("Name"));
                // Each entry takes the field's Name, the string form of its Type, and the string
                // form of the CampoUsuario member as its TipoPropiedad.
                miLoopCampos.Statements.AddAssign(Expr.Var(miTipoPropiedadVO).Prop("Tipo").Prop("Nombre"), Expr.Var(miFieldTipoPropiedadVO).Prop("Type").Method("ToString").Invoke());
                miLoopCampos.Statements.AddAssign(Expr.Var(miTipoPropiedadVO).Prop("TipoPropiedad"), Expr.Type("TipoPropiedadVO").Prop("TiposObjetos").Prop("CampoUsuario").Method("ToString").Invoke());
                miLoopCampos.Statements.Add(Expr.Var(miLista).Method("Add").Invoke(Expr.Var(miTipoPropiedadVO)));
                unMetodoCampoUsuario.Body.Add(Stm.IfNotNull(Expr.Var(unaPropiedadUserField), miLoopCampos));

                unMetodoCampoUsuario.Body.Add(Stm.Return(Expr.Var(miLista)));

                // The rest of the method writes the source file and compiles it into the DLL that
                // BuscarClase looks for.
                Refly.CodeDom.CodeGenerator generador = new Refly.CodeDom.CodeGenerator();

                // The referenced assemblies are given by file name only, and the output is the
                // path that BuscarClase checks; the final false disables in-memory output.
                CompilerParameters opciones = new CompilerParameters(new string[] { "Interop.SAPbobsCOM.dll", "System.dll", "com.brimerel.fabricaSW.SAP.Componentes.Integracion.dll", "Tree2.dll" }, ConfigurationManager.AppSettings["LibreriasObjetos"]
                + unaClase.EspacioNombres + "\\"
                + unaClase.Nombre + ".dll", false);
                opciones.GenerateExecutable = false;
                generador.GenerateCode(ConfigurationManager.AppSettings["LibreriasObjetos"], unEspacioNombres);
                // Compilation reads the source from setting + namespace + "\" + class name + the
                // provider's extension. That is where the generated file has to land for this step
                // to find it.
                CompilerResults resultado = generador.Provider.CompileAssemblyFromFile(opciones, ConfigurationManager.AppSettings["LibreriasObjetos"]
                + unaClase.EspacioNombres + "\\"
                + unaClase.Nombre + "."
                + generador.Provider.FileExtension);
                // Warnings count as failure just as errors do, and every message is joined into
                // one exception text, one entry per line.
                if (resultado.Errors.HasErrors || resultado.Errors.HasWarnings)
                {
                    String messages = "";
                    foreach (CompilerError error in resultado.Errors)
                    {
                        messages += error.ErrorText + Environment.NewLine;
                    }
                    throw new Exception(messages);
                }
                // CrearClase either returns true or throws; it never returns false.
                return true;
            }
            catch (Exception miExcepcion)
            {
                throw miExcepcion;
            }

        }
    }
}
