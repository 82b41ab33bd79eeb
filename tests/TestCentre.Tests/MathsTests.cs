using System;
using System.Collections.Generic;
using App.Views;
using Welnora.Mathsolver.Functions;
using Xunit;

namespace TestCentre.Tests
{
    public class MathsTests
    {
        static Expression2 Num(double v) => new Expression2(v);
        static Expression2 X(double power = 1)
        {
            var x = new VariableTerm("x");
            if (power != 1) x.Exponent(Num(power));
            return new Expression2(new Term(x));
        }
        static List<Expression2> Args(params Expression2[] a) => new List<Expression2>(a);

        [Fact]
        public void FunctionsEvaluateThroughTermsAndSigns()
        {
            // sqrt(16) + log_2(8) - 3! = 4 + 3 - 6
            var log = new LogFuncValue(Args(Num(8)));
            log.Coefficient(Num(2));
            var fact = new Term(new FactorialFuncValue(Args(Num(3))));
            fact.SetNegative();
            var e = new Expression2(new Term(new SqrtFuncValue(Args(Num(16)))));
            e.Terms.Add(new Term(log));
            e.Terms.Add(fact);
            Assert.Equal(1, e.GetConstantValue(), 9);
            Assert.True(e.AllTermsSimple());

            // a reciprocal factor with an exponent: 1/(2^3)
            var two = new NumberConstant(2);
            two.Exponent(Num(3));
            two.IsReciprocal(true);
            Assert.Equal(0.125, new Expression2(new Term(two)).GetConstantValue(), 12);

            // a term with no sign is positive: 2 times +3 stays positive
            var unsigned = new Term(new NumberConstant(2));
            unsigned.SetSign("");
            Assert.Equal(Term.PlusSign, unsigned.Multiply(new Term(new NumberConstant(3))).Sign());
            // a constant past the int range is no whole number, and does not throw
            Assert.False(Num(3e9).IsWholeNumber());
        }

        [Fact]
        public void FunctionsEvaluateWithVariableValues()
        {
            var e = new Expression2(new Term(new SinFuncValue(Args(X()))));
            e.Terms.Add(new Term(new AbsFuncValue(Args(X(3)))));
            Assert.Equal(1 + Math.Pow(Math.PI / 2, 3), e.Evaluate(new Dictionary<string, double> { ["x"] = Math.PI / 2 }), 9);
            Assert.False(e.AllTermsSimple());
        }

        [Fact]
        public void DerivativesOfFunctionsAndTheDerivativeOperator()
        {
            var at4 = new Dictionary<string, double> { ["x"] = 4 };
            // d/dx sqrt(x) = 1/(2 sqrt(x)), 0.25 at x = 4
            var d = new SqrtFuncValue(Args(X())).DifferentiateChain("x");
            Assert.Equal(0.25, d.EvaluateWith(at4), 12);
            // d/dx cos(x) = -sin(x)
            var c = new CosFuncValue(Args(X())).DifferentiateChain("x");
            Assert.Equal(-Math.Sin(4), c.EvaluateWith(at4), 9);
            // dif(x^3) at x = 2 is 12
            var dif = new Expression2(new Term(new DifFuncValue(Args(X(3)))));
            Assert.Equal(12, dif.Evaluate(new Dictionary<string, double> { ["x"] = 2 }), 9);
            // d/dx sin(x)^2 = 2 sin(x) cos(x), the base kept in the power rule
            var sin2 = new SinFuncValue(Args(X()));
            sin2.Exponent(Num(2));
            Assert.Equal(2 * Math.Sin(4) * Math.Cos(4), sin2.DifferentiateChain("x").EvaluateWith(at4), 9);
            // d/dx log_2(x) = 1/(x ln 2)
            var log2 = new LogFuncValue(Args(X()));
            log2.Coefficient(Num(2));
            Assert.Equal(1 / (4 * Math.Log(2)), log2.DifferentiateChain("x").EvaluateWith(at4), 9);
            // d/dx |-x| = -1 at x = -4 (sign of u times u'); d/dx floor(x^2) = 0
            var minusX = X();
            minusX.Terms[0].SetNegative();
            Assert.Equal(-1, new AbsFuncValue(Args(minusX)).DifferentiateChain("x").EvaluateWith(new Dictionary<string, double> { ["x"] = -4 }), 9);
            Assert.Equal(0, new FloorFuncValue(Args(X(2))).DifferentiateChain("x").EvaluateWith(at4), 9);
        }

        [Fact]
        public void DefiniteIntegralUsesCoefficientAndExponentAsBounds()
        {
            var integral = new IntFuncValue(Args(new Expression2(new Term(new List<Charting.MathExpression> { new VariableTerm("x"), new VariableTerm("x") }))));
            integral.Coefficient(Num(0));
            integral.Exponent(Num(3));
            Assert.True(integral.IsCanonical());
            Assert.Equal(9, new Expression2(new Term(integral)).GetConstantValue(), 9);
            // a constant summand counts once a term: 5 summed from 1 to 3
            var sum = new SumFuncValue(Args(Num(5)));
            sum.Coefficient(Num(1));
            sum.Exponent(Num(3));
            Assert.Equal(15, sum.GetValue(), 9);
        }

        [Fact]
        public void MalformedPartsAreNotAcceptedAsValues()
        {
            // A function without its argument is never well formed.
            var empty = new Expression2(new Term(new SqrtFuncValue()));
            Assert.False(empty.AllTermsSimple());
            // Text the parser cannot read becomes a text constant: not simple and without a value.
            var text = new Expression2(new Term(new Svg.Elements.TextConstant("?")));
            Assert.False(text.AllTermsSimple());
            Assert.True(double.IsNaN(text.GetConstantValue()));
            // A named function has no body, so no value.
            var named = new Expression2();
            named.Terms.Add(new Term(new GenericFuncValue("f", Args(Num(1)))));
            Assert.True(double.IsNaN(named.GetConstantValue()));
        }
    }
}
