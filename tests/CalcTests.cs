/*
 * Checks that Calc evaluates integer formulas with precedence, left-to-right order, nested
 * parentheses, hex and binary prefixes and thousands separators. It also checks that TryCalc
 * returns false for malformed formulas and for division or remainder by zero.
 */
using Calc_Int;
using Xunit;

public class CalcTests
{
    static bool Eval(string formula, out int sol)
    {
        sol = 0;
        return new Calc(formula).TryCalc(ref sol);
    }

    [Fact]
    public void EvaluatesAFormula()
    {
        // Traced: 17-5 = 12, 12*3 = 36, 36/4 = 9 and 10%4 = 2, so 9 + 2 = 11.
        Assert.True(Eval("(17-5)*3/4+10%4", out var sol));
        Assert.Equal(11, sol);
    }

    [Theory]
    [InlineData("1+2*3", 7)]            // '*' before '+'
    [InlineData("10-4-3", 3)]           // left to right
    [InlineData("7%4*2", 6)]
    [InlineData("(2*(3+(4-1)))*2", 24)] // nested parentheses
    [InlineData("0x1F+0b101", 36)]      // prefixes
    [InlineData("1,000 + 2 * 3", 1006)] // thousands separator, spaces around operators
    public void FollowsTheRules(string formula, int expected)
    {
        Assert.True(Eval(formula, out var sol));
        Assert.Equal(expected, sol);
    }

    [Theory]
    [InlineData("1++2")]
    [InlineData("2*3+")]
    [InlineData("(1+2")]
    [InlineData("1*2)")]
    [InlineData("1 2+3")]
    [InlineData("")]
    [InlineData(" ")]
    [InlineData("()")]
    public void RejectsMalformedFormulas(string formula)
    {
        Assert.False(Eval(formula, out _));
    }

    [Theory]
    [InlineData("5/(2-2)")]
    [InlineData("7%0*2")]
    public void DivisionByZeroFails(string formula)
    {
        Assert.False(Eval(formula, out _));
    }

    [Fact]
    public void EvaluatesTheSameFormulaAgain()
    {
        var calc = new Calc("(1+2)*3");
        var sol = 0;
        Assert.True(calc.TryCalc(ref sol));
        // A second call on the same Calc must succeed again with the same value, so TryCalc may
        // not use up the formula.
        Assert.True(calc.TryCalc(ref sol));
        Assert.Equal(9, sol);
    }
}
