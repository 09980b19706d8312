/*
 * Computes the magnitude response, in decibels, of second-order (biquad) IIR sections on a
 * log-spaced frequency grid at a 48 kHz rate, and stores it in shared 1024-point result rows.
 * PeakShlv turns a type code, corner frequency, Q and gain into numerator b and denominator a
 * coefficients held in static arrays. The response methods then evaluate B(e^-jω) and A(e^-jω) at
 * grid points 200 to 1023 and write -20·log10(|A|/|B|). calculateHLPF_FFT builds a high- or
 * low-pass curve by adding up to four such sections into one row of resArray2, so that row needs a
 * starting curve first. Coefficients and rows are static and shared by all instances, so each
 * PeakShlv call has to be evaluated before the next one runs.
 */
using System;
using System.Windows;
using System.Threading.Tasks;

namespace FFT
{
    public class XCoverFFTCaculate
    {
        /// <summary>
        /// 默认LH程度
        /// </summary>
        private const double DefaultHLGain = 0;
        /// <summary>
        /// 默认Q值
        /// </summary>
        private const double DefaultQValue = 0.05;

        /// <summary>
        /// One 1024-point row per CEQ_MAX entry. The field is static, so every new instance
        /// reallocates it and all instances share it.
        /// </summary>
        private static double[][] butterWorthAray;

        /// <summary>
        /// Type code 1, which PeakShlv treats as a peaking section.
        /// </summary>
        private const int DefaultFilter = 1;
        /// <summary>
        /// Subtracted, in dB, from every point that both calculateEQ_FFT overloads write, but not
        /// by calculateEQ_FFTAdd. In a cascade it therefore enters once, through the row's starting
        /// curve, when calculateEQ_FFT produced that curve.
        /// </summary>
        public double MatsterGain { get; set; }

        /// <summary>
        /// Instance field initializers run before this body, and the static resArray2 is created
        /// before any instance exists, so tempArray and resArray2 already hold their outer arrays
        /// here. Because resArray2 and butterWorthAray are static, building a new instance replaces
        /// every row with zeros and drops curves computed through earlier instances.
        /// </summary>
        public XCoverFFTCaculate()
        {
            butterWorthAray = new double[FFTConstaint.CEQ_MAX][];
            for (int i = 0; i < FFTConstaint.CEQ_MAX; i++)
            {
                butterWorthAray[i] = new double[1024];
            }
            // resArray2 and tempArray have CEQ_MAX*2 rows, twice as many as butterWorthAray.
            for (int i = 0; i < FFTConstaint.CEQ_MAX * 2; i++)
            {
                resArray2[i] = new double[1024];
                tempArray[i] = new double[1024];
            }
           
        }
        
        private double[][] tempArray = new double[FFTConstaint.CEQ_MAX*2][];
        /// <summary>
        /// Coefficients of the current section, for H(z) = (b0 + b1 z^-1 + b2 z^-2)/(a0 + a1 z^-1 +
        /// a2 z^-2). They are static, so every instance sees the last set PeakShlv wrote.
        /// </summary>
        private static double[] a = new double[3], b = new double[3];
        /// <summary>
        /// Per-grid-point complex scratch values stored as (real, imaginary) pairs. sumb and suma
        /// hold B and A at each frequency, temp holds one term, and ww holds the angular frequency
        /// in radians per sample. Each parallel iteration touches only its own index.
        /// </summary>
        private Point[] sumb = new Point[1024];
        private Point[] suma = new Point[1024];
        private Point[] temp = new Point[1024];
        private double[] ww = new double[1024];

        /// <summary>
        /// Passed through to PeakShlv as fCoeffA and fCoeffB. No method assigns them, so they keep
        /// the value 0.
        /// </summary>
        double fCoefA1 = 0;
        double fCoefB1 = 0;
        /// <summary>
        /// Set only in the EQType 0 branch of calculateHLPF_FFT.
        /// </summary>
        private HLPassType iFilterType;

        #region 复数相加减及求模
        /// <summary>
        /// 复数相加
        /// </summary>
        /// <param name="x">传入点1</param>
        /// <param name="y">传入点2</param>
        /// <returns></returns>
        private Point Add(Point x, Point y)
        {
            // Component-wise sum: complex addition with X as the real part and Y as the imaginary
            // part.
            return new Point(x.X + y.X, x.Y + y.Y);
        }
        /// <summary>
        /// 求模
        /// </summary>
        /// <param name="x">传入点</param>
        /// <returns></returns>
        private double Modulus(Point x)
        {
            // Magnitude of the complex value X + jY.
            return Math.Sqrt(Math.Pow(x.X, 2) + Math.Pow(x.Y, 2));
        }
        #endregion

        /// <summary>
        /// 计算a\b常数
        /// </summary>
        /// <param name="dBBoost">增益</param>
        /// <param name="Frequency">中心频率</param>
        /// <param name="QFactor">微调</param>
        /// <param name="FiltType">类型</param>
        /// <param name="fCoeffA"></param>
        /// <param name="fCoeffB"></param>
        /// <param name="bypass">直通</param>
        /// <returns></returns>
        private bool PeakShlv(double dBBoost, double Frequency, double QFactor, double FiltType, double fCoeffA, double fCoeffB, int bypass = 0)
        {
            double dBShlfFsq;
            // ω0 = 2π·f/48000 in radians per sample, which fixes the sample rate at 48 kHz. For
            // example, f = 1000 gives ω0 ≈ 0.1309.
            double sinArg = 2.0 * Math.PI * Frequency / 48000.0;
            double cosArg = Math.Cos(sinArg);
            dBShlfFsq = Math.Tan(Math.PI * Frequency / 48000.0);
            // v0 is 10^0 = 1, so multiplying numerators by it leaves them unchanged.
            double v0 = Math.Pow(10.0, (0.0));
            double dBShlfZero;
            // Vb is the negated gain, so -Vb/40 in the shelf branches equals dBBoost/40.
            double Vb = -dBBoost;
            // a[0] is set before branching because the bypass and unknown-type branches do not
            // assign it. With b = {1,0,0} and a1 = a2 = 0 this gives H = 1, a flat 0 dB section.
            a[0] = 1.0;
            if (bypass == 1)
            {
                b[0] = 1.0;
                b[1] = 0.0;
                b[2] = 0.0;
                a[1] = 0.0;
                a[2] = 0.0;
            } else if 
                (FiltType == 1.0)
            {
                // Peaking section: numerator and denominator differ only in scaling alpha by A or
                // by 1/A. With dBBoost 0, A = 1 and b equals a, so the response is flat at 0 dB.
                // For example, dBBoost 6 gives A ≈ 1.413.
                double A = Math.Pow(10.0, (dBBoost / 40.0));							//A=10^(db/40)
                double alpha = Math.Sin(sinArg) / (2.0 * QFactor);					//α=sin(ω0)/(2Q)
                a[0] = 1.0 + alpha / A;
                a[1] = -2.0 * Math.Cos(sinArg);
                a[2] = 1.0 - alpha / A;
                b[0] = (1.0 + alpha * A) * v0;
                b[1] = -(2.0 * Math.Cos(sinArg)) * v0;
                b[2] = (1.0 - alpha * A) * v0;
            }
            else if (FiltType == 14.0)                        //////BPF constant 0db
            {
                // Type 14 is a low-pass, with its numerator zeros at z = -1. QFactor 0 selects a
                // first-order bilinear section: tan(ω0/2) multiplied through by 1 + cos ω0. At DC
                // both b0+b1 and a0+a1 equal 2·sin ω0, so the gain there is 1.
                if (QFactor == 0)
                {
                    a[0] = Math.Sin(sinArg) + Math.Cos(sinArg) + 1.0;
                    a[1] = Math.Sin(sinArg) - Math.Cos(sinArg) - 1.0;
                    a[2] = 0.0;
                    b[0] = v0 * Math.Sin(sinArg);
                    b[1] = b[0];
                    b[2] = 0.0;
                }
                else
                {
                    // Otherwise QFactor scales alpha directly, alpha = sin(ω0)·QFactor/2, so it
                    // acts as 1/Q. For example, QFactor 1.414 gives Q ≈ 0.707.
                    dBShlfZero = Math.Sin(sinArg) * (QFactor) / (2.0);
                    a[0] = 1.0 + dBShlfZero;
                    a[1] = -2.0 * Math.Cos(sinArg);
                    a[2] = 1.0 - dBShlfZero;
                    b[0] = (1.0 - Math.Cos(sinArg)) * v0 / 2.0;
                    b[1] = b[0] * 2.0;
                    b[2] = b[0];
                }
            }
            else if (FiltType == 15.0)    /////BPF 0 peak
            {
                // Type 15 mirrors type 14 as a high-pass: its numerator zeros sit at z = 1.
                // QFactor 0 again selects a first-order section, whose gain at ω = π is 1.
                if (QFactor == 0)
                {
                    a[0] = Math.Sin(sinArg) + Math.Cos(sinArg) + 1.0;
                    a[1] = Math.Sin(sinArg) - Math.Cos(sinArg) - 1.0;
                    a[2] = 0.0;
                    b[0] = v0 * (1.0 + Math.Cos(sinArg));
                    b[1] = -b[0];
                    b[2] = 0.0;
                }
                else
                {
                    dBShlfZero = Math.Sin(sinArg) * (QFactor) / 2.0;
                    a[0] = 1.0 + dBShlfZero;
                    a[1] = -2.0 * Math.Cos(sinArg);
                    a[2] = 1.0 - dBShlfZero;
                    b[0] = (1.0 + Math.Cos(sinArg)) * v0 / 2.0;
                    b[1] = -2.0 * b[0];
                    b[2] = b[0];
                }
            }
            else if (FiltType == 16.0)                 ////Notch
            {
                // Types 16 and 17 take their damping from a pole index rather than a Q. Here alpha
                // = π/QFactor·(dBBoost + 0.5), and dBShlfZero = sin(ω0)·sin(alpha), the usual
                // sin(ω0)/(2Q) with Q = 1/(2 sin alpha). Example: QFactor 4 with dBBoost 0 gives
                // alpha = π/8 and Q ≈ 1.307; dBBoost 1 gives 3π/8 and Q ≈ 0.541.
                double alpha = Math.PI / QFactor * (dBBoost + 0.5);
                dBShlfZero = Math.Sin(sinArg) / (2.0 * ((1.0 / (2.0 * (Math.Sin(alpha))))));
                a[0] = 1.0 + dBShlfZero;
                a[1] = -2.0 * Math.Cos(sinArg) ;
                a[2] = 1.0 - dBShlfZero ;
                // b1 is computed first and b0 and b2 are derived from it. The numerator is (1 -
                // cos ω0)·{1/2, 1, 1/2}, with zeros at z = -1, so this section passes DC and
                // blocks the top of the band.
                b[1] = (1.0 - Math.Cos(sinArg)) * v0 ;
                b[0] = b[1] / 2.0;
                b[2] = b[0] ;
            }
            else if (FiltType == 17.0)    //////reverse notch
            {
                double lambda = Math.PI / QFactor * (dBBoost + 0.5);
                dBShlfZero = Math.Sin(sinArg) / (2.0 * ((1.0 / (2.0 * (Math.Sin(lambda))))));
                a[0] = 1.0 + dBShlfZero;
                a[1] = -2.0 * Math.Cos(sinArg);
                a[2] = 1.0 - dBShlfZero;
                // Same damping as type 16, but the numerator (1 + cos ω0)·{1/2, -1, 1/2} puts both
                // zeros at z = 1, which blocks DC.
                b[1] = -(1.0 + Math.Cos(sinArg)) * v0;
                b[0] =  -b[1] / 2.0;
                b[2] = b[0] ;
            }
            else if (FiltType == 18.0)
            {
                // Type 18 is a low-pass built on K = tan(ω0/2). With dBBoost 0 it is first order
                // with K divided by QFactor, so QFactor must be nonzero there.
                if (dBBoost == 0.0)
                {
                    dBShlfFsq = Math.Tan(sinArg / 2.0);
                    a[0] = 1.0 / QFactor * dBShlfFsq + 1.0;
                    a[1] = 1.0 / QFactor * dBShlfFsq - 1.0;
                    a[2] = 0.0;
                    b[0] = 1.0 / QFactor * dBShlfFsq;
                    b[1] = b[0];
                    b[2] = 0.0;
                }
                else
                {
                    // Second-order form with QFactor and dBBoost as the two section coefficients.
                    // The denominator is 1 + (QFactor/dBBoost)·K + K²/dBBoost and the numerator is
                    // (K²/dBBoost)·{1,2,1}. At z = 1 both sums equal 4K²/dBBoost, so the DC gain
                    // is 1.
                    dBShlfFsq = Math.Tan(sinArg/ 2.0);
                    a[0] = 1.0 + QFactor  * dBShlfFsq / dBBoost + 1.0 / dBBoost * dBShlfFsq * dBShlfFsq;
                    a[1] = 2.0 * (1.0 / dBBoost * dBShlfFsq * dBShlfFsq - 1.0);
                    a[2] = 1.0 - QFactor * dBShlfFsq / dBBoost + 1.0 / dBBoost * dBShlfFsq * dBShlfFsq;
                    b[0] = 1.0 / dBBoost * dBShlfFsq * dBShlfFsq * v0;
                    b[1] = 2.0 * b[0];
                    b[2] = b[0];
                }
            }
            else if (FiltType == 19.0)
            {
                // Type 19 is the high-pass counterpart. The first-order form uses QFactor·K and a
                // numerator {1,-1}. The second-order form uses the denominator 1 + QFactor·K +
                // dBBoost·K² with a numerator {1,-2,1}, which gives a gain of 1 at ω = π.
                if (dBBoost == 0.0)
                {
                    dBShlfFsq = Math.Tan(sinArg / 2.0);
                    a[0] = QFactor * dBShlfFsq + 1.0;
                    a[1] = QFactor * dBShlfFsq - 1.0;
                    a[2] =  0.0;
                    b[0] = 1.0;
                    b[1] = -b[0];
                    b[2] = 0.0;
                }
                else
                {
                    dBShlfFsq = Math.Tan(sinArg / 2.0);
                    a[0] = 1.0 + QFactor  * dBShlfFsq + dBBoost * dBShlfFsq * dBShlfFsq;
                    a[1] = 2.0 * (dBBoost * dBShlfFsq * dBShlfFsq - 1.0);
                    a[2] = 1.0 - QFactor * dBShlfFsq + dBBoost * dBShlfFsq * dBShlfFsq;
                    b[0] = 1.0 * v0;
                    b[1] = -2.0 * b[0];
                    b[2] = b[0];
                }
            }
            else if (FiltType == 22.0)
            {
                // Fixed band-pass with alpha = sin(ω0)/8.64, i.e. Q = 4.32; QFactor and dBBoost
                // are not read. The numerator {alpha, 0, -alpha} gives 0 dB at the centre
                // frequency.
                dBShlfZero = Math.Sin(sinArg) / 8.64;
                a[0] = 1.0 + dBShlfZero;
                a[1] = -2.0 * Math.Cos(sinArg);
                a[2] = 1.0 - dBShlfZero;
                b[0] = dBShlfZero * v0;
                b[1] = 0.0;
                b[2] = -dBShlfZero * v0;
            }
            else if (FiltType == 2.0)
            {
                // Type 2 is a low shelf and type 3 a high shelf, with shelf amplitude A =
                // 10^(dBBoost/40) and alpha fixed at sin(ω0)/1.5 instead of taken from QFactor.
                // For example, dBBoost 6 gives A ≈ 1.413, and the shelved side gain is A², about
                // +6 dB.
                double Slope = 0.75;
                dBShlfZero = Math.Sin(sinArg) / (2.0 * Slope);
                double tel2 = Math.Pow(10.0, -Vb / 40.0);
                a[0] = tel2 + 1.0 + (tel2 - 1.0) * Math.Cos(sinArg) + 2.0 * Math.Sqrt(tel2) * dBShlfZero;
                a[1] = -2.0 * (tel2 - 1.0 + (tel2 + 1.0) * Math.Cos(sinArg));
                a[2] = tel2 + 1.0 + (tel2 - 1.0) * Math.Cos(sinArg) - 2.0 * Math.Sqrt(tel2) * dBShlfZero;
                b[0] = tel2 * (tel2 + 1.0 - (tel2 - 1.0) * Math.Cos(sinArg) + 2.0 * Math.Sqrt(tel2) * dBShlfZero) * v0;
                b[1] = 2.0 * (tel2) * (tel2 - 1.0 - (tel2 + 1.0) * Math.Cos(sinArg)) * v0;
                b[2] = tel2 * (tel2 + 1.0 - (tel2 - 1.0) * Math.Cos(sinArg) - 2.0 * Math.Sqrt(tel2) * dBShlfZero) * v0;
            }
            else if (FiltType == 3.0)
            {
                double Slope = 0.75;
                dBShlfZero = Math.Sin(sinArg) / (2.0 * Slope);
                double tel = Math.Pow(10.0, -Vb / 40.0);
                a[0] = tel + 1.0 - (tel - 1.0) * Math.Cos(sinArg) + 2.0 * Math.Sqrt(tel) * dBShlfZero;
                a[1] = 2.0 * (tel - 1.0 - (tel + 1.0) * Math.Cos(sinArg));
                a[2] = tel + 1.0 - (tel - 1.0) * Math.Cos(sinArg) - 2.0 * Math.Sqrt(tel) * dBShlfZero;
                b[0] = tel * (tel + 1.0 + (tel - 1.0) * Math.Cos(sinArg) + 2.0 * Math.Sqrt(tel) * dBShlfZero) * v0;
                b[1] = -2.0 * (tel) * (tel - 1.0 + (tel + 1.0) * Math.Cos(sinArg)) * v0;
                b[2] = tel * (tel + 1.0 + (tel - 1.0) * Math.Cos(sinArg) - 2.0 * Math.Sqrt(tel) * dBShlfZero) * v0;
            }
            else
            {
                // Any other type code leaves a flat section and returns false. The callers here
                // ignore the result, so an unknown type shows up as 0 dB.
                b[0] = 1.0;
                b[1] = 0.0;
                b[2] = 0.0;
                a[1] = 0.0;
                a[2] = 0.0;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Overwrites resArray2[index] at points 200 to 1023 with one section's response minus
        /// MatsterGain; points 0 to 199 keep their old values. It returns the row itself, so later
        /// calls into the same row change what the caller holds.
        /// </summary>
        public double[] calculateEQ_FFT(int index,double gain,double freq , double qfactor , int type, double fCoeffA, double fCoeffB, int bypass=0)
        {
            PeakShlv(gain, freq, qfactor, type, fCoeffA, fCoeffB, bypass);
            // Iterations run in parallel. Each one reads the shared a and b filled just above and
            // writes only its own index i.
            Parallel.For(200, 1024, i =>
            {
                // Grid point i maps to f = 24000^(i/1024) Hz on a log scale, converted to ω =
                // π·f/24000 = 2πf/48000. So i = 200 gives about 7.2 Hz, i = 512 about 155 Hz, and
                // ω approaches π at 24 kHz.
                ww[i] = Math.Pow(10.0, Math.Log10(24000.0) * i / 1024.0) * Math.PI / 24000.0;
                sumb[i].X = b[0];
                sumb[i].Y = 0.0;
                suma[i].X = a[0];
                suma[i].Y = 0.0;
                double r;
                // Adds b1·e^-jω and b2·e^-j2ω to b0, which evaluates the numerator polynomial at z
                // = e^jω. The next loop does the same for a.
                for (int k = 1; k < 3; k++)
                {
                    r = k * ww[i];
                    temp[i].X = b[k] * Math.Cos(-r);
                    temp[i].Y = b[k] * Math.Sin(-r);
                    sumb[i] = Add(sumb[i], temp[i]);
                }

                for (int k = 1; k < 3; k++)
                {
                    r = k * ww[i];
                    temp[i].X = a[k] * Math.Cos(-r);
                    temp[i].Y = a[k] * Math.Sin(-r);
                    suma[i] = Add(suma[i], temp[i]);
                }
                // Since |H| = |B|/|A|, -20·log10(|A|/|B|) is the gain in dB. If |B| is 0 at a grid
                // point, the division gives infinity and the point becomes negative infinity.
                resArray2[index][i] = -20.0 * Math.Log10(Modulus(suma[i]) / Modulus(sumb[i])) - MatsterGain;
            }
            );
            return resArray2[index];
        }
        /// <summary>
        /// Same evaluation, run serially, into a caller-supplied array of at least 1024 entries;
        /// the resArray2 rows are not touched.
        /// </summary>
        public void calculateEQ_FFT(double gain, double freq, double qfactor, int type, double fCoeffA, double fCoeffB, ref double[] array)
        {
            // k runs from 1 to nthFun-1, covering the two delayed taps. a and b have three
            // entries, so nthFun cannot exceed 3.
            int nthFun = 3;  // 阶, 最大支持阶数 3
            PeakShlv(gain, freq, qfactor, type, fCoeffA, fCoeffB, 0);
            for (int i = 200; i < 1024; i++)
            {
                ww[i] = Math.Pow(10.0, Math.Log10(24000.0) * i / 1024.0) * Math.PI / 24000.0;
                sumb[i].X = b[0];
                sumb[i].Y = 0.0;
                suma[i].X = a[0];
                suma[i].Y = 0.0;
                for (int k = 1; k < nthFun; k++)
                {
                    double alpha = k * ww[i];
                    temp[i].X = b[k] * Math.Cos(-alpha);
                    temp[i].Y = b[k] * Math.Sin(-alpha);
                    sumb[i] = Add(sumb[i], temp[i]);
                }

                for (int k = 1; k < nthFun; k++)
                {
                    double alpha = k * ww[i];
                    temp[i].X = a[k] * Math.Cos(-alpha);
                    temp[i].Y = a[k] * Math.Sin(-alpha);
                    suma[i] = Add(suma[i], temp[i]);
                }
                // This overload writes -20*log10(|A|/|B|), the same sign as the other forms. It adds
                // into the caller's array instead of overwriting it, so the caller must clear the
                // array before the first stage.
                array[i] += -20.0 * Math.Log10(Modulus(suma[i]) / Modulus(sumb[i])) - MatsterGain;
            }
        }
        /// <summary>
        /// Zeroes all 1024 points of every butterWorthAray row. The constructor must already have
        /// allocated the rows.
        /// </summary>
        private void clearButterWorthAray()
        {
            for (int i = 0; i < FFTConstaint.CEQ_MAX; i++)
            {
                Array.Clear(butterWorthAray[i], 0, 1024);
            }
        }
        /// <summary>
        /// 高通
        /// </summary>
        /// <returns></returns>
        public double[] calculateHLPF_FFT_Default(int index)
        {
            // A type-1 peaking section at 0 dB gain has A = 1, so its numerator equals its
            // denominator and its response is 0 dB. The row becomes -MatsterGain at points 200 to
            // 1023, a starting curve that calculateEQ_FFTAdd can add to.
            return calculateEQ_FFT(index,DefaultHLGain, 19.7, DefaultQValue, DefaultFilter, 0, 0);
        }

        /// <summary>
        /// Like calculateEQ_FFT, but it adds into resArray2[index] and does not subtract
        /// MatsterGain. Summing the dB responses of cascaded sections equals the response of their
        /// product. With bypass 1 the section is flat and adds 0.
        /// </summary>
        public void calculateEQ_FFTAdd(int index, double gain, double freq, double qfactor, int type, double fCoeffA, double fCoeffB, int bypass = 0)
        {
            int nthFun = 3;
            PeakShlv(gain, freq, qfactor, type, fCoeffA, fCoeffB, bypass);
            Parallel.For(200, 1024, i =>
            {
                ww[i] = Math.Pow(10.0, Math.Log10(24000.0) * i / 1024.0) * Math.PI / 24000.0;
                sumb[i].X = b[0];
                sumb[i].Y = 0.0;
                suma[i].X = a[0];
                suma[i].Y = 0.0;
                double r;
                for (int k = 1; k < nthFun; k++)
                {
                    r = k * ww[i];
                    temp[i].X = b[k] * Math.Cos(-r);
                    temp[i].Y = b[k] * Math.Sin(-r);
                    sumb[i] = Add(sumb[i], temp[i]);
                }

                for (int k = 1; k < nthFun; k++)
                {
                    r = k * ww[i];
                    temp[i].X = a[k] * Math.Cos(-r);
                    temp[i].Y = a[k] * Math.Sin(-r);
                    suma[i] = Add(suma[i], temp[i]);
                }
                resArray2[index][i] = resArray2[index][i] + (-20.0 * Math.Log10(Modulus(suma[i]) / Modulus(sumb[i])));
            }
            );
        }
        /// <summary>
        /// 斜率 频率
        /// </summary>
        /// <param name="EQType">斜率</param>
        /// <param name="freq">频率</param>
        /// <returns></returns>
        public void calculateHLPF_FFT(int index,byte HPLFlags, byte EQType, double freq)
        {
            // Builds a high- or low-pass curve in resArray2[index] from up to four cascaded
            // sections. Each stage's type is dwAFTable + 1 - HPLFlags: HPLFlags 0 gives type 15,
            // 19 or 17 (zeros at DC, high-pass), and HPLFlags 1 gives 14, 18 or 16 (low-pass).
            // Except for EQType 0 the row is not cleared first, so it must already hold its base
            // curve.
            int[] dwAFTable = new int[4];
            double[] dBGain1 = new double[4];
            double[] dQFact1 = new double[4];
            int[] dwGainList = new int[4];
            switch (EQType)
            {
                // Overwrites the row with one section of type HLBYPASS instead of adding, and also
                // subtracts MatsterGain.
                case 0:
                    {
                        iFilterType = HLPassType.HLBYPASS;
                        calculateEQ_FFT(index, 0, freq, DefaultQValue, (int)iFilterType, fCoefA1, fCoefB1);
                    }
                    break;
                case 1://6db
                case 2://12db
                case 3://18db
                case 4://24db
                case 5://30db
                case 6://36db
                case 7://42db
                case 8://48db
                    {
                        // Slopes 6 to 48 dB use table row EQType-1 for up to four QFactor values
                        // for type 14/15 sections. dQFact1 stays 0 because PeakShlv does not read
                        // dBBoost for those types.
                        int index1 = EQType - 1;
                        dwAFTable[0] = 14;
                        dwAFTable[1] = 14;
                        dwAFTable[2] = 14;
                        dwAFTable[3] = 14;
                        dBGain1[0] = FFTConstaint.fButterWorthCoef[index1, 0];
                        dBGain1[1] = FFTConstaint.fButterWorthCoef[index1, 1];
                        dBGain1[2] = FFTConstaint.fButterWorthCoef[index1, 2];
                        dBGain1[3] = FFTConstaint.fButterWorthCoef[index1, 3];
                        dwGainList[0] = 0;
                        // Stages beyond those needed are bypassed and add 0 dB. Rows 0-1 use one
                        // section, 2-3 two, 4-5 three and 6-7 all four. For example, EQType 4
                        // gives index1 3 and runs stages 0 and 1.
                        if (index1 < 2)
                        {
                            dwGainList[1] = 1;
                            dwGainList[2] = 1;
                            dwGainList[3] = 1;
                        }
                        else if (index1 < 4)
                        {
                            dwGainList[1] = 0;
                            dwGainList[2] = 1;
                            dwGainList[3] = 1;
                        }
                        else if (index1 < 6)
                        {
                            dwGainList[1] = 0;
                            dwGainList[2] = 0;
                            dwGainList[3] = 1;
                        }
                        else
                        {
                            dwGainList[1] = 0;
                            dwGainList[2] = 0;
                            dwGainList[3] = 0;
                        }
                        // Arguments go in as gain = dQFact1 and qfactor = dBGain1, so the table
                        // value in dBGain1 becomes the section's QFactor.
                        calculateEQ_FFTAdd(index, dQFact1[0], freq, dBGain1[0], dwAFTable[0] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[0]);
                        calculateEQ_FFTAdd(index, dQFact1[1], freq, dBGain1[1], dwAFTable[1] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[1]);
                        calculateEQ_FFTAdd(index, dQFact1[2], freq, dBGain1[2], dwAFTable[2] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[2]);
                        calculateEQ_FFTAdd(index, dQFact1[3], freq, dBGain1[3], dwAFTable[3] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[3]);
                    }
                    break;
                case 9:
                case 10:
                case 11:
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                    {
                        // Same staging, using table row EQType-9 and type 18/19 sections. The
                        // fBesselCoefA value becomes QFactor and the fBesselCoefB value becomes
                        // dBBoost; a dBBoost of 0 selects the first-order branch.
                        int index1 = EQType - 9;
                        dwAFTable[0] = 18;
                        dwAFTable[1] = 18;
                        dwAFTable[2] = 18;
                        dwAFTable[3] = 18;
                        dBGain1[0] = FFTConstaint.fBesselCoefA[index1, 0];
                        dBGain1[1] = FFTConstaint.fBesselCoefA[index1, 1];
                        dBGain1[2] = FFTConstaint.fBesselCoefA[index1, 2];
                        dBGain1[3] = FFTConstaint.fBesselCoefA[index1, 3];
                        dQFact1[0] = FFTConstaint.fBesselCoefB[index1, 0];
                        dQFact1[1] = FFTConstaint.fBesselCoefB[index1, 1];
                        dQFact1[2] = FFTConstaint.fBesselCoefB[index1, 2];
                        dQFact1[3] = FFTConstaint.fBesselCoefB[index1, 3];
                        dwGainList[0] = 0;
                        if (index1 < 2)
                        {
                            dwGainList[1] = 1;
                            dwGainList[2] = 1;
                            dwGainList[3] = 1;
                        }
                        else if (index1 < 4)
                        {
                            dwGainList[1] = 0;
                            dwGainList[2] = 1;
                            dwGainList[3] = 1;
                        }
                        else if (index1 < 6)
                        {
                            dwGainList[1] = 0;
                            dwGainList[2] = 0;
                            dwGainList[3] = 1;
                        }
                        else
                        {
                            dwGainList[1] = 0;
                            dwGainList[2] = 0;
                            dwGainList[3] = 0;
                        }
                        calculateEQ_FFTAdd(index, dQFact1[0], freq, dBGain1[0], dwAFTable[0] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[0]);
                        calculateEQ_FFTAdd(index, dQFact1[1], freq, dBGain1[1], dwAFTable[1] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[1]);
                        calculateEQ_FFTAdd(index, dQFact1[2], freq, dBGain1[2], dwAFTable[2] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[2]);
                        calculateEQ_FFTAdd(index, dQFact1[3], freq, dBGain1[3], dwAFTable[3] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[3]);
                    }
                    break;
                case 17:
                case 18:
                    {
                        // Two active type 14/15 stages, with stages 2 and 3 bypassed. EQType 17
                        // gives QFactor 0, so two first-order sections. EQType 18 gives √2, so
                        // alpha = sin(ω0)/√2, i.e. two second-order sections with Q ≈ 0.707.
                        dwGainList[0] = 0;
                        dwGainList[1] = 0;
                        dwGainList[2] = 1;
                        dwGainList[3] = 1;
                        dwAFTable[0] = 14;
                        dwAFTable[1] = 14;
                        dBGain1[0] = Math.Sqrt(2) * (EQType - 17);
                        dBGain1[1] = dBGain1[0];
                        calculateEQ_FFTAdd(index, dQFact1[0], freq, dBGain1[0], dwAFTable[0] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[0]);
                        calculateEQ_FFTAdd(index, dQFact1[1], freq, dBGain1[1], dwAFTable[1] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[1]);
                        calculateEQ_FFTAdd(index, dQFact1[2], freq, dBGain1[2], dwAFTable[2] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[2]);
                        calculateEQ_FFTAdd(index, dQFact1[3], freq, dBGain1[3], dwAFTable[3] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[3]);
                    }
                    break;
                case 19:
                    {
                        // All four stages are active, alternating two kinds of section. One is
                        // type 16/17 with QFactor 3 and pole index 0, giving alpha = π/6 and Q =
                        // 1. The other is first-order type 14/15 with QFactor 0. The pair appears
                        // twice.
                        dwGainList[0] = 0;
                        dwGainList[1] = 0;
                        dwGainList[2] = 0;
                        dwGainList[3] = 0;
                        dwAFTable[0] = 16;
                        dwAFTable[2] = 16;
                        dwAFTable[3] = 14;
                        dwAFTable[1] = 14;
                        dBGain1[3] = 0;
                        dBGain1[1] = 0;
                        dBGain1[0] = 3;
                        dBGain1[2] = 3;
                        dQFact1[2] = 0;
                        dQFact1[0] = 0d;
                        calculateEQ_FFTAdd(index, dQFact1[0], freq, dBGain1[0], dwAFTable[0] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[0]);
                        calculateEQ_FFTAdd(index, dQFact1[1], freq, dBGain1[1], dwAFTable[1] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[1]);
                        calculateEQ_FFTAdd(index, dQFact1[2], freq, dBGain1[2], dwAFTable[2] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[2]);
                        calculateEQ_FFTAdd(index, dQFact1[3], freq, dBGain1[3], dwAFTable[3] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[3]);
                    }
                    break;
                default:
                    {
                        // Four type 16/17 sections with QFactor 4: pole index 0 twice (Q ≈ 1.307)
                        // and pole index 1 twice (Q ≈ 0.541), following the type 16 branch of
                        // PeakShlv.
                        dwGainList[0] = 0;
                        dwGainList[1] = 0;
                        dwGainList[2] = 0;
                        dwGainList[3] = 0;
                        dwAFTable[0] = 16;
                        dwAFTable[2] = 16;
                        dwAFTable[3] = 16;
                        dwAFTable[1] = 16;
                        dBGain1[3] = 4;
                        dBGain1[1] = 4;
                        dBGain1[0] = 4;
                        dBGain1[2] = 4;
                        dQFact1[2] = 1;
                        dQFact1[3] = 1;
                        dQFact1[1] = 0;
                        dQFact1[0] = 0;
                        calculateEQ_FFTAdd(index, dQFact1[0], freq, dBGain1[0], dwAFTable[0] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[0]);
                        calculateEQ_FFTAdd(index, dQFact1[1], freq, dBGain1[1], dwAFTable[1] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[1]);
                        calculateEQ_FFTAdd(index, dQFact1[2], freq, dBGain1[2], dwAFTable[2] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[2]);
                        calculateEQ_FFTAdd(index, dQFact1[3], freq, dBGain1[3], dwAFTable[3] + 1 - HPLFlags, fCoefA1, fCoefB1, dwGainList[3]);
                    }
                    break;
            }
        }
        /// <summary>
        /// Shared result rows, CEQ_MAX*2 of them, each holding the 1024 points the constructor
        /// allocates; every index argument must address one of these rows. The field is static, so
        /// all instances read and write the same curves.
        /// </summary>
        public static double[][] resArray2 = new double[FFTConstaint.CEQ_MAX * 2][];
    }
}
