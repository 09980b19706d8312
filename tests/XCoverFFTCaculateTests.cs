/*
 * Checks the dB curves that XCoverFFTCaculate writes into its static resArray2 slots, one value
 * per log-spaced bin. Each test builds a calculator, applies a filter at Bin's frequency, and
 * reads the result from the returned array or directly from resArray2. Peak, shelf, bypass and
 * unknown types are checked against fixed levels, then summed stages, the ref-array overload, the
 * default crossover and the high- and low-pass families.
 */
using System;
using Xunit;

namespace FFT.Tests
{
    // One class: the library keeps its curves and coefficients in static fields, so the tests
    // must run one after another.
    public class XCoverFFTCaculateTests
    {
        private const int Bin = 700;

        // Frequency of a bin on the library's log axis: 24000^(i/1024) Hz, about 987 Hz at bin 700.
        private static double BinFreq(int i)
        {
            return Math.Pow(24000.0, i / 1024.0);
        }

        [Fact]
        public void PeakReadsItsGainAtItsBinLessMasterGain()
        {
            var calc = new XCoverFFTCaculate { MatsterGain = 1.5 };
            double[] curve = calc.calculateEQ_FFT(3, 6, BinFreq(Bin), 1, 1, 0, 0);
            // Same proves the returned curve is the static slot itself, not a copy.
            Assert.Same(XCoverFFTCaculate.resArray2[3], curve);
            // A 6 dB peak less MatsterGain 1.5 reads 4.5 dB at its own bin.
            Assert.Equal(4.5, curve[Bin], 6);
            // Far from the peak only the master offset remains, about -1.5 dB.
            Assert.Equal(-1.5, curve[200], 2);
        }

        [Fact]
        public void BypassAndUnknownTypeGiveAFlatCurve()
        {
            var calc = new XCoverFFTCaculate();
            // The first call passes 1 as its trailing argument and the second passes type 99; with
            // MatsterGain untouched, both must read exactly 0 dB.
            foreach (double[] curve in new[]
            {
                calc.calculateEQ_FFT(0, 6, BinFreq(Bin), 1, 1, 0, 0, 1),
                calc.calculateEQ_FFT(1, 6, BinFreq(Bin), 1, 99, 0, 0),
            })
            {
                for (int i = 200; i < 1024; i++)
                    Assert.Equal(0.0, curve[i], 9);
            }
        }

        [Fact]
        public void LowShelfLiftsTheLowEndAndHighShelfTheHighEnd()
        {
            var calc = new XCoverFFTCaculate();
            double[] low = calc.calculateEQ_FFT(0, 6, BinFreq(Bin), 1, 2, 0, 0);
            // Type 2 lifts bin 200 by the full 6 dB and leaves bin 1023 at 0; type 3 is the mirror
            // image.
            Assert.Equal(6.0, low[200], 1);
            Assert.Equal(0.0, low[1023], 1);
            double[] high = calc.calculateEQ_FFT(1, 6, BinFreq(Bin), 1, 3, 0, 0);
            Assert.Equal(0.0, high[200], 1);
            Assert.Equal(6.0, high[1023], 1);
        }

        [Fact]
        public void AddedStagesSumInDb()
        {
            var calc = new XCoverFFTCaculate { MatsterGain = 2 };
            calc.calculateEQ_FFTAdd(2, 3, BinFreq(Bin), 1, 1, 0, 0);
            calc.calculateEQ_FFTAdd(2, 3, BinFreq(Bin), 1, 1, 0, 0);
            // Two +3 dB stages read 6 dB, so the Add path sums stages and does not subtract
            // MatsterGain 2.
            Assert.Equal(6.0, XCoverFFTCaculate.resArray2[2][Bin], 6);
        }

        [Fact]
        public void RefArrayOverloadAddsStagesWithTheirOwnSign()
        {
            var calc = new XCoverFFTCaculate();
            // The caller owns this zeroed array, and each call adds its stage into it.
            double[] array = new double[1024];
            calc.calculateEQ_FFT(3, BinFreq(Bin), 1, 1, 0, 0, ref array);
            calc.calculateEQ_FFT(3, BinFreq(Bin), 1, 1, 0, 0, ref array);
            // Two identical calls give 6 dB, so each adds 3 dB without clearing earlier stages.
            Assert.Equal(6.0, array[Bin], 6);
        }

        [Fact]
        public void DefaultCrossoverIsFlatLessMasterGain()
        {
            var calc = new XCoverFFTCaculate { MatsterGain = 1 };
            double[] curve = calc.calculateHLPF_FFT_Default(5);
            // The default crossover sets each checked bin to minus MatsterGain, here -1 dB.
            for (int i = 200; i < 1024; i++)
                Assert.Equal(-1.0, curve[i], 9);
        }

        private static double[] Crossover(XCoverFFTCaculate calc, byte flags, byte type)
        {
            // Resetting slot 4 first keeps the result to this one filter, which the flat check
            // after the high- and low-pass checks depends on.
            calc.calculateHLPF_FFT_Default(4);
            calc.calculateHLPF_FFT(4, flags, type, BinFreq(Bin));
            return XCoverFFTCaculate.resArray2[4];
        }

        [Fact]
        public void CrossoverFlagZeroIsHighPassOneIsLowPassAndTypeZeroIsFlat()
        {
            var calc = new XCoverFFTCaculate();
            double[] high = Crossover(calc, 0, 4);
            // Flag 0 cuts bin 300 by more than 40 dB and passes bin 1000; flag 1 does the reverse.
            Assert.True(high[300] < -40);
            Assert.Equal(0.0, high[1000], 1);
            double[] low = Crossover(calc, 1, 4);
            Assert.Equal(0.0, low[300], 1);
            Assert.True(low[1000] < -40);
            double[] flat = Crossover(calc, 0, 0);
            for (int i = 200; i < 1024; i++)
                Assert.Equal(0.0, flat[i], 9);
        }

        /// <summary>
        /// Each type in the inclusive range, under both flag values, must read within 0.05 dB of
        /// expected at Bin.
        /// </summary>
        private static void AssertFamilyReads(double expected, int firstType, int lastType)
        {
            var calc = new XCoverFFTCaculate();
            for (int type = firstType; type <= lastType; type++)
            {
                for (byte flags = 0; flags < 2; flags++)
                {
                    double atFreq = Crossover(calc, flags, (byte)type)[Bin];
                    Assert.True(Math.Abs(atFreq - expected) < 0.05,
                        $"EQType {type}, HPLFlags {flags}: {atFreq} dB at the crossover frequency");
                }
            }
        }

        [Fact]
        public void ButterworthOrdersReadMinus3dBAtTheirFrequency()
        {
            // -3.01 dB is 20·log10(1/√2), the half-power point.
            AssertFamilyReads(-3.01, 1, 8);
        }

        [Fact]
        public void BesselOrdersReadMinus3dBAtTheirFrequency()
        {
            AssertFamilyReads(-3.01, 9, 16);
        }

        [Fact]
        public void LinkwitzRileyOrdersReadMinus6dBAtTheirFrequency()
        {
            // -6.02 dB is 20·log10(1/2), half amplitude.
            AssertFamilyReads(-6.02, 17, 20);
        }
    }
}
