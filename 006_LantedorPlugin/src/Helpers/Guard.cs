using System;

namespace LantedorPlugin.Helpers
{
    /// <summary>
    /// Argument checks shared by the models.
    /// </summary>
    public static class Guard
    {
        /// <summary>
        /// Throws ArgumentNullException naming the argument when it is null.
        /// </summary>
        public static void ArgumentIsNotNull(object argument, string argumentName)
        {
            if (argument == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }
    }
}
