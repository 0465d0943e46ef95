using System;
using Antlr.Runtime;

namespace MassSHARD.Model
{
/// <summary>
/// Hand-written lexer for the schema language. Token types are the parser's: INTEGER, IDENT,
/// STCON and WS, and each quoted literal of ShardlingParser.tokenNames at its own index.
/// </summary>
public class ShardlingLexer : Lexer {

    public ShardlingLexer(ICharStream input)
    	: base(input) {
        TraceDestination = Console.Error;
    }

    // A literal's token type is its index in the parser's tokenNames, or -1 when it has none.
    private static int Literal(string text) {
        return Array.IndexOf(ShardlingParser.tokenNames, "'" + text + "'");
    }

    override public void mTokens() {
        int c = input.LA(1);
        if (c >= '0' && c <= '9') {
            // INTEGER : ('0'..'9')+ ;
            while (input.LA(1) >= '0' && input.LA(1) <= '9') input.Consume();
            state.type = ShardlingParser.INTEGER;
        }
        else if (c == '_' || char.IsLetter((char)c)) {
            // IDENT : a letter or '_', then letters, digits or '_'. A whole word that equals a
            // keyword takes the keyword's type instead.
            while (input.LA(1) == '_' || char.IsLetterOrDigit((char)input.LA(1))) input.Consume();
            int keyword = Literal(Text);
            state.type = keyword > ShardlingParser.WS ? keyword : ShardlingParser.IDENT;
        }
        else if (c == '"') {
            // STCON : '"' ( ESC | ~('\\'|'"') )* '"' ; ESC : '\\' . ; the text keeps its quotes.
            input.Consume();
            while (input.LA(1) != '"' && input.LA(1) != CharStreamConstants.EndOfFile) {
                if (input.LA(1) == '\\') input.Consume();
                input.Consume();
            }
            Match('"');
            state.type = ShardlingParser.STCON;
        }
        else if (c == ' ' || c == '\t' || c == '\r' || c == '\n') {
            // WS : (' '|'\t'|'\r'|'\n')+ { $channel = HIDDEN; } ;
            while (input.LA(1) == ' ' || input.LA(1) == '\t' || input.LA(1) == '\r' || input.LA(1) == '\n') input.Consume();
            state.type = ShardlingParser.WS;
            state.channel = Hidden;
        }
        else if (Literal(((char)c).ToString()) > ShardlingParser.WS) {
            // The one-character literals: '<' '>' ';' '{' '}' ':'
            input.Consume();
            state.type = Literal(Text);
        }
        else {
            // NextToken reports this, skips the character and goes on.
            throw new NoViableAltException("", 0, 0, input);
        }
    }
}
}
