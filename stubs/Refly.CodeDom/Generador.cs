// Stand-in for Refly.CodeDom, which NuGet does not serve: the factories Expr and Stm, and the
// CodeGenerator that writes each class with the real C# CodeDom provider.
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using Microsoft.CSharp;
using Refly.CodeDom.Expressions;
using Refly.CodeDom.Statements;

namespace Refly.CodeDom
{
    public static class Expr
    {
        public static Expression This
        {
            get
            {
                return new Expression(new CodeThisReferenceExpression());
            }
        }

        public static Expression Null
        {
            get
            {
                return Prim(null);
            }
        }

        public static Expression True
        {
            get
            {
                return Prim(true);
            }
        }

        public static Expression Prim(Object unValor)
        {
            return new Expression(new CodePrimitiveExpression(unValor));
        }

        public static Expression Arg(ParameterDeclaration unParametro)
        {
            return new Expression(new CodeArgumentReferenceExpression(unParametro.Name));
        }

        public static Expression Var(VariableDeclarationStatement unaVariable)
        {
            return new Expression(new CodeVariableReferenceExpression(unaVariable.Name));
        }

        public static Expression Type(String unTipo)
        {
            return new Expression(new CodeTypeReferenceExpression(unTipo));
        }

        public static Expression Type(System.Type unTipo)
        {
            return new Expression(new CodeTypeReferenceExpression(unTipo));
        }

        public static Expression Cast(String unTipo, Expression unaExpresion)
        {
            return new Expression(new CodeCastExpression(unTipo, unaExpresion.Codigo));
        }

        public static Expression New(String unTipo, params Expression[] losArgumentos)
        {
            return new Expression(new CodeObjectCreateExpression(unTipo, Expression.Codigos(losArgumentos)));
        }

        public static Expression NewArray(TypeDeclaration unTipo, params Expression[] losElementos)
        {
            return new Expression(new CodeArrayCreateExpression(unTipo.Referencia, Expression.Codigos(losElementos)));
        }
    }

    public static class Stm
    {
        public static TryCatchFinallyStatement Try()
        {
            return new TryCatchFinallyStatement(new CodeTryCatchFinallyStatement());
        }

        public static CatchClause Catch(String unTipo, String unNombre)
        {
            return new CatchClause(new CodeCatchClause(unNombre, new CodeTypeReference(unTipo)));
        }

        public static Statement Throw(Expression unaExcepcion)
        {
            return new Statement(new CodeThrowExceptionStatement(unaExcepcion.Codigo));
        }

        public static Statement Throw(String unTipo, params Expression[] losArgumentos)
        {
            return Throw(Expr.New(unTipo, losArgumentos));
        }

        public static Statement Return(Expression unValor)
        {
            return new Statement(new CodeMethodReturnStatement(unValor.Codigo));
        }

        public static VariableDeclarationStatement Var(String unTipo, String unNombre)
        {
            return new VariableDeclarationStatement(new CodeVariableDeclarationStatement(unTipo, unNombre));
        }

        public static VariableDeclarationStatement Var(Type unTipo, String unNombre)
        {
            return new VariableDeclarationStatement(new CodeVariableDeclarationStatement(unTipo, unNombre));
        }

        public static AssignStatement Assign(Expression unDestino, Expression unValor)
        {
            return new AssignStatement(unDestino, unValor);
        }

        public static ConditionStatement If(Expression unaCondicion, params Statement[] lasSentencias)
        {
            ConditionStatement miIf = new ConditionStatement(new CodeConditionStatement(unaCondicion.Codigo));
            foreach (Statement miSentencia in lasSentencias)
            {
                miIf.TrueStatements.Add(miSentencia);
            }
            return miIf;
        }

        public static ConditionStatement IfIdentity(Expression unIzquierdo, Expression unDerecho, params Statement[] lasSentencias)
        {
            return If(new BinaryOpOperatorExpression(unIzquierdo, unDerecho, CodeBinaryOperatorType.IdentityEquality), lasSentencias);
        }

        public static ConditionStatement IfNotIdentity(Expression unIzquierdo, Expression unDerecho, params Statement[] lasSentencias)
        {
            return If(new BinaryOpOperatorExpression(unIzquierdo, unDerecho, CodeBinaryOperatorType.IdentityInequality), lasSentencias);
        }

        public static ConditionStatement IfNotNull(Expression unaExpresion, params Statement[] lasSentencias)
        {
            return IfNotIdentity(unaExpresion, Expr.Null, lasSentencias);
        }

        /// <summary>
        /// CodeDom has no while: this is a for loop with no initializer and no increment.
        /// </summary>
        public static IterationStatement While(Expression unaCondicion)
        {
            return new IterationStatement(new CodeIterationStatement(new CodeSnippetStatement(""), unaCondicion.Codigo, new CodeSnippetStatement("")));
        }

        public static IterationStatement For(Statement unInicio, Expression unaCondicion, Statement unIncremento)
        {
            return new IterationStatement(new CodeIterationStatement(unInicio.Codigo, unaCondicion.Codigo, unIncremento.Codigo));
        }

        /// <summary>
        /// The last argument is not used by this stand-in.
        /// </summary>
        public static ForEachStatement ForEach(String unTipo, String unNombre, Expression unaColeccion, Boolean unIndicador)
        {
            return new ForEachStatement(unTipo, unNombre, unaColeccion);
        }
    }

    public class CodeGenerator
    {
        private CodeDomProvider proveedor;

        public CodeGenerator()
        {
            proveedor = new CSharpCodeProvider();
        }

        public CodeDomProvider Provider
        {
            get
            {
                return proveedor;
            }
        }

        /// <summary>
        /// Writes each class of the namespace to outputPath + namespace + "\" + class + "." +
        /// Provider.FileExtension, the path that CrearClase compiles: in the namespace's folder on
        /// Windows; under Mono on Linux the backslash is part of the file's name.
        /// </summary>
        public void GenerateCode(String outputPath, NamespaceDeclaration unEspacioNombres)
        {
            CodeGeneratorOptions opciones = new CodeGeneratorOptions();
            opciones.BracingStyle = "C";
            Directory.CreateDirectory(outputPath + unEspacioNombres.Name);
            foreach (ClassDeclaration miClase in unEspacioNombres.Clases)
            {
                CodeNamespace miEspacioNombres = new CodeNamespace(unEspacioNombres.Name);
                foreach (String miImport in unEspacioNombres.Imports)
                {
                    miEspacioNombres.Imports.Add(new CodeNamespaceImport(miImport));
                }
                miEspacioNombres.Types.Add(miClase.Codigo);
                using (StreamWriter miArchivo = new StreamWriter(outputPath + unEspacioNombres.Name + "\\" + miClase.Codigo.Name + "." + proveedor.FileExtension))
                {
                    proveedor.GenerateCodeFromNamespace(miEspacioNombres, miArchivo, opciones);
                }
            }
        }
    }
}
