// Stand-in for Refly.CodeDom, which NuGet does not serve: the collections that ClaseDAO fills,
// each one over the System.CodeDom collection it writes into.
using System;
using System.CodeDom;
using Refly.CodeDom.Expressions;
using Refly.CodeDom.Statements;

namespace Refly.CodeDom.Collections
{
    public class StatementCollection
    {
        private CodeStatementCollection sentencias;

        public StatementCollection()
            : this(new CodeStatementCollection())
        {
        }

        internal StatementCollection(CodeStatementCollection unasSentencias)
        {
            sentencias = unasSentencias;
        }

        public void Add(Statement unaSentencia)
        {
            sentencias.Add(unaSentencia.Codigo);
        }

        public void Add(Expression unaExpresion)
        {
            sentencias.Add(new CodeExpressionStatement(unaExpresion.Codigo));
        }

        public void AddAssign(Expression unDestino, Expression unValor)
        {
            Add(new AssignStatement(unDestino, unValor));
        }

        /// <summary>
        /// Adds the statements that the other collection holds now.
        /// </summary>
        public void AddRange(StatementCollection otrasSentencias)
        {
            sentencias.AddRange(otrasSentencias.sentencias);
        }
    }

    public class ParameterDeclarationCollection
    {
        private CodeParameterDeclarationExpressionCollection parametros;

        internal ParameterDeclarationCollection(CodeParameterDeclarationExpressionCollection unosParametros)
        {
            parametros = unosParametros;
        }

        public ParameterDeclaration this[int unIndice]
        {
            get
            {
                return new ParameterDeclaration(parametros[unIndice]);
            }
        }

        public ParameterDeclaration Add(String unTipo, String unNombre)
        {
            CodeParameterDeclarationExpression miParametro = new CodeParameterDeclarationExpression(unTipo, unNombre);
            parametros.Add(miParametro);
            return new ParameterDeclaration(miParametro);
        }

        public void RemoveAt(int unIndice)
        {
            parametros.RemoveAt(unIndice);
        }
    }

    public class CatchClauseCollection
    {
        private CodeCatchClauseCollection capturas;

        internal CatchClauseCollection(CodeCatchClauseCollection unasCapturas)
        {
            capturas = unasCapturas;
        }

        public void Add(CatchClause unCatch)
        {
            capturas.Add(unCatch.Codigo);
        }
    }
}
