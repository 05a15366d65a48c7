/*
 * Walks an expression tree and collects the nodes that can be evaluated on their own. A node
 * qualifies only when the predicate accepts it and none of its descendants was rejected. Nominate
 * resets the set and starts the walk, and Visit passes the rejection flag upward from children to
 * parent.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Quatemex.Base.Expressions
{
	internal class Nominator : ExpressionVisitor
	{
		private readonly Func<Expression, bool> _canBeEvaluated;
		private bool _cannotBeEvaluated;
		private HashSet<Expression> _candidates;

		internal Nominator(Func<Expression, bool> canBeEvaluated)
		{
			_canBeEvaluated = canBeEvaluated;
		}

		internal HashSet<Expression> Nominate(Expression expression)
		{
			_candidates = new HashSet<Expression>();
			Visit(expression);
			return _candidates;
		}

		public override Expression Visit(Expression expression)
		{
			if (expression != null)
			{
				// Saves the flag left by earlier siblings and clears it, so this subtree is judged
				// alone. It is merged back afterwards so that a rejection still reaches the
				// parent.
				var saveCannotBeEvaluated = _cannotBeEvaluated;
				_cannotBeEvaluated = false;
				// Children are visited first. For a + f(x) with f rejected, a and x become
				// candidates, while f(x) and the sum do not.
				base.Visit(expression);
				if (!_cannotBeEvaluated)
				{
					if (_canBeEvaluated(expression))
					{
						_candidates.Add(expression);
					}
					else
					{
						_cannotBeEvaluated = true;
					}
				}
				_cannotBeEvaluated |= saveCannotBeEvaluated;
			}
			return expression;
		}
	}
}
