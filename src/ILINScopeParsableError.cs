/*
 * Lets an error object hand itself to an ILINScopeParserVisitor.
 */
namespace Vector.CANalyzer.LIN
{
    public interface ILINScopeParsableError
    {
        void ParseErrorForScope(ILINScopeParserVisitor visitor);
    }
}
