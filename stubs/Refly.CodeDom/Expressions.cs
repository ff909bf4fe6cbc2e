// Stand-in for Refly.CodeDom, which NuGet does not serve: the expressions that ClaseDAO builds.
// Each one holds a System.CodeDom expression, printed later by the real C# code generator.
using System;
using System.CodeDom;

namespace Refly.CodeDom.Expressions
{
    public class Expression
    {
        internal CodeExpression Codigo;

        internal Expression(CodeExpression unCodigo)
        {
            Codigo = unCodigo;
        }

        internal static CodeExpression[] Codigos(Expression[] lasExpresiones)
        {
            return Array.ConvertAll(lasExpresiones, miExpresion => miExpresion.Codigo);
        }

        public Expression Prop(String unNombre)
        {
            return new Expression(new CodePropertyReferenceExpression(Codigo, unNombre));
        }

        public Expression Prop(PropertyDeclaration unaPropiedad)
        {
            return Prop(unaPropiedad.Name);
        }

        public Expression Field(String unNombre)
        {
            return new Expression(new CodeFieldReferenceExpression(Codigo, unNombre));
        }

        public Expression Index(Expression unIndice)
        {
            return new Expression(new CodeIndexerExpression(Codigo, unIndice.Codigo));
        }

        public MethodReferenceExpression Method(String unNombre)
        {
            return new MethodReferenceExpression(new CodeMethodReferenceExpression(Codigo, unNombre));
        }

        public static BinaryOpOperatorExpression operator +(Expression unIzquierdo, Expression unDerecho)
        {
            return new BinaryOpOperatorExpression(unIzquierdo, unDerecho, CodeBinaryOperatorType.Add);
        }
    }

    public class MethodReferenceExpression
    {
        private CodeMethodReferenceExpression metodo;

        internal MethodReferenceExpression(CodeMethodReferenceExpression unMetodo)
        {
            metodo = unMetodo;
        }

        public Expression Invoke(params Expression[] losArgumentos)
        {
            return new Expression(new CodeMethodInvokeExpression(metodo, Expression.Codigos(losArgumentos)));
        }

        /// <summary>
        /// Passes each parameter's name as an argument.
        /// </summary>
        public Expression Invoke(ParameterDeclaration[] losParametros)
        {
            return Invoke(Array.ConvertAll(losParametros, Expr.Arg));
        }
    }

    public class BinaryOpOperatorExpression : Expression
    {
        public BinaryOpOperatorExpression(Expression unIzquierdo, Expression unDerecho, CodeBinaryOperatorType unOperador)
            : base(new CodeBinaryOperatorExpression(unIzquierdo.Codigo, unOperador, unDerecho.Codigo))
        {
        }

        public Expression Left
        {
            get
            {
                return new Expression(((CodeBinaryOperatorExpression)Codigo).Left);
            }

            set
            {
                ((CodeBinaryOperatorExpression)Codigo).Left = value.Codigo;
            }
        }
    }
}
