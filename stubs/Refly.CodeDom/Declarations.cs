// Stand-in for Refly.CodeDom, which NuGet does not serve: the declarations that ClaseDAO builds,
// each one over the System.CodeDom object that the real C# code generator prints.
using System;
using System.CodeDom;
using System.Collections.Generic;
using Refly.CodeDom.Collections;

namespace Refly.CodeDom
{
    public class TypeDeclaration
    {
        internal CodeTypeReference Referencia;

        internal TypeDeclaration(CodeTypeReference unaReferencia)
        {
            Referencia = unaReferencia;
        }
    }

    public class TypeTypeDeclaration : TypeDeclaration
    {
        public TypeTypeDeclaration(Type unTipo)
            : base(new CodeTypeReference(unTipo))
        {
        }
    }

    public class StringTypeDeclaration : TypeDeclaration
    {
        public StringTypeDeclaration(String unNombre)
            : base(new CodeTypeReference(unNombre))
        {
        }
    }

    public class ParameterDeclaration
    {
        private CodeParameterDeclarationExpression parametro;

        internal ParameterDeclaration(CodeParameterDeclarationExpression unParametro)
        {
            parametro = unParametro;
        }

        public String Name
        {
            get
            {
                return parametro.Name;
            }
        }
    }

    public class MemberDeclaration
    {
        internal CodeTypeMember Codigo;
        private MemberAttributes atributos;

        internal MemberDeclaration(CodeTypeMember unMiembro, MemberAttributes unosAtributos)
        {
            Codigo = unMiembro;
            Attributes = unosAtributos;
        }

        public String Name
        {
            get
            {
                return Codigo.Name;
            }
        }

        /// <summary>
        /// The access that the caller gives decides the member's; with none, the member is public.
        /// </summary>
        public MemberAttributes Attributes
        {
            get
            {
                return atributos;
            }

            set
            {
                atributos = value;
                Codigo.Attributes = (value & MemberAttributes.AccessMask) == 0 ? value | MemberAttributes.Public : value;
            }
        }
    }

    public class FieldDeclaration : MemberDeclaration
    {
        internal FieldDeclaration(CodeMemberField unCampo)
            : base(unCampo, MemberAttributes.Private)
        {
        }
    }

    public class PropertyDeclaration : MemberDeclaration
    {
        internal PropertyDeclaration(CodeMemberProperty unaPropiedad)
            : base(unaPropiedad, 0)
        {
        }
    }

    public class ConstructorDeclaration : MemberDeclaration
    {
        private StatementCollection cuerpo;

        internal ConstructorDeclaration(CodeConstructor unConstructor)
            : base(unConstructor, 0)
        {
            cuerpo = new StatementCollection(unConstructor.Statements);
        }

        public StatementCollection Body
        {
            get
            {
                return cuerpo;
            }
        }
    }

    public class MethodDeclaration : MemberDeclaration
    {
        private StatementCollection cuerpo;
        private MethodSignature firma;

        internal MethodDeclaration(CodeMemberMethod unMetodo)
            : base(unMetodo, 0)
        {
            cuerpo = new StatementCollection(unMetodo.Statements);
            firma = new MethodSignature(unMetodo);
        }

        public StatementCollection Body
        {
            get
            {
                return cuerpo;
            }
        }

        public MethodSignature Signature
        {
            get
            {
                return firma;
            }
        }
    }

    public class MethodSignature
    {
        private CodeMemberMethod metodo;
        private ParameterDeclarationCollection parametros;

        internal MethodSignature(CodeMemberMethod unMetodo)
        {
            metodo = unMetodo;
            parametros = new ParameterDeclarationCollection(unMetodo.Parameters);
        }

        public ParameterDeclarationCollection Parameters
        {
            get
            {
                return parametros;
            }
        }

        public TypeDeclaration ReturnType
        {
            set
            {
                metodo.ReturnType = value.Referencia;
            }
        }
    }

    public class ClassDeclaration
    {
        internal CodeTypeDeclaration Codigo;
        private List<PropertyDeclaration> propiedades;

        internal ClassDeclaration(String unNombre)
        {
            Codigo = new CodeTypeDeclaration(unNombre);
            propiedades = new List<PropertyDeclaration>();
        }

        public List<PropertyDeclaration> Properties
        {
            get
            {
                return propiedades;
            }
        }

        public ConstructorDeclaration AddConstructor()
        {
            CodeConstructor miConstructor = new CodeConstructor();
            Codigo.Members.Add(miConstructor);
            return new ConstructorDeclaration(miConstructor);
        }

        /// <summary>
        /// The field takes the name with a lower-case first letter, and AddProperty gives the
        /// property the upper-case one, so that one name gives both.
        /// </summary>
        public FieldDeclaration AddField(String unTipo, String unNombre)
        {
            CodeMemberField miCampo = new CodeMemberField(unTipo, Char.ToLower(unNombre[0]) + unNombre.Substring(1));
            Codigo.Members.Add(miCampo);
            return new FieldDeclaration(miCampo);
        }

        public PropertyDeclaration AddProperty(FieldDeclaration unCampo, Boolean conGet, Boolean conSet, Boolean conValidacionNulo)
        {
            CodeMemberProperty miPropiedad = new CodeMemberProperty();
            miPropiedad.Name = Char.ToUpper(unCampo.Name[0]) + unCampo.Name.Substring(1);
            miPropiedad.Type = ((CodeMemberField)unCampo.Codigo).Type;
            miPropiedad.HasGet = conGet;
            miPropiedad.HasSet = conSet;
            CodeFieldReferenceExpression miCampo = new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), unCampo.Name);
            if (conGet)
            {
                miPropiedad.GetStatements.Add(new CodeMethodReturnStatement(miCampo));
            }
            if (conSet)
            {
                if (conValidacionNulo)
                {
                    miPropiedad.SetStatements.Add(new CodeConditionStatement(
                        new CodeBinaryOperatorExpression(new CodePropertySetValueReferenceExpression(), CodeBinaryOperatorType.IdentityEquality, new CodePrimitiveExpression(null)),
                        new CodeThrowExceptionStatement(new CodeObjectCreateExpression(typeof(ArgumentNullException), new CodePrimitiveExpression("value")))));
                }
                miPropiedad.SetStatements.Add(new CodeAssignStatement(miCampo, new CodePropertySetValueReferenceExpression()));
            }
            Codigo.Members.Add(miPropiedad);
            PropertyDeclaration unaPropiedad = new PropertyDeclaration(miPropiedad);
            propiedades.Add(unaPropiedad);
            return unaPropiedad;
        }

        public MethodDeclaration AddMethod(String unNombre)
        {
            CodeMemberMethod miMetodo = new CodeMemberMethod();
            miMetodo.Name = unNombre;
            Codigo.Members.Add(miMetodo);
            return new MethodDeclaration(miMetodo);
        }
    }

    public class NamespaceDeclaration
    {
        private String nombre;
        private List<String> imports;
        internal List<ClassDeclaration> Clases;

        public NamespaceDeclaration(String unNombre)
        {
            nombre = unNombre;
            imports = new List<String>();
            Clases = new List<ClassDeclaration>();
        }

        public String Name
        {
            get
            {
                return nombre;
            }
        }

        public List<String> Imports
        {
            get
            {
                return imports;
            }
        }

        public ClassDeclaration AddClass(String unNombre)
        {
            ClassDeclaration miClase = new ClassDeclaration(unNombre);
            Clases.Add(miClase);
            return miClase;
        }
    }
}
