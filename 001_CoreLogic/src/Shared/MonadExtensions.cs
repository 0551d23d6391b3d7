using System;

namespace Core.Shared.Monads
{
    public static class MonadExtensions
    {
        /// <summary>
        /// Gives the evaluator's result for a non-null input, and the failure value for null.
        /// </summary>
        public static TResult Return<TInput, TResult>(this TInput input, Func<TInput, TResult> evaluator, TResult failureValue)
            where TInput : class
        {
            return input == null ? failureValue : evaluator(input);
        }
    }
}
