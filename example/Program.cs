using System;
using FFT;

namespace Example
{
    internal static class Program
    {
        private static void Main()
        {
            var calc = new XCoverFFTCaculate();

            // EQ band 0: +6 dB peak at 1 kHz, Q 1.4
            double[] eq = calc.calculateEQ_FFT(0, 6, 1000, 1.4, 1, 0, 0);

            // Crossover slot 1: clear to flat, then a 24 dB/oct Butterworth high-pass at 100 Hz
            calc.calculateHLPF_FFT_Default(1);
            calc.calculateHLPF_FFT(1, 0, 4, 100);
            double[] hp = XCoverFFTCaculate.resArray2[1];

            Console.WriteLine("    Hz      EQ dB   HPF dB");
            for (int i = 300; i < 1024; i += 60)
            {
                double hz = Math.Pow(24000.0, i / 1024.0);
                Console.WriteLine("{0,8:F1} {1,8:F2} {2,8:F2}", hz, eq[i], hp[i]);
            }
        }
    }
}
