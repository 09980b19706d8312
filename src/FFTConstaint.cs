namespace FFT
{
    /// <summary>
    /// 滤波器常数
    /// </summary>
    public static class FFTConstaint
    {
        /// <summary>
        /// 每通道EQ段数
        /// </summary>
        public const int CEQ_MAX = 10;

        /// <summary>
        /// Butterworth 各阶 1/Q, 行 n-1 为 n 阶; 奇数阶的一阶节在第 0 列为 0
        /// </summary>
        public static readonly double[,] fButterWorthCoef = new double[8, 4]
        {
            { 0,      0,      0,      0      },
            { 1.4142, 0,      0,      0      },
            { 0,      1.0000, 0,      0      },
            { 1.8478, 0.7654, 0,      0      },
            { 0,      1.6180, 0.6180, 0      },
            { 1.9319, 1.4142, 0.5176, 0      },
            { 0,      1.8019, 1.2470, 0.4450 },
            { 1.9616, 1.6629, 1.1111, 0.3902 },
        };

        /// <summary>
        /// Bessel 各节 1/(1 + a*s + b*s^2) 的 a, 行 n-1 为 n 阶 (-3 dB 归一)
        /// </summary>
        public static readonly double[,] fBesselCoefA = new double[8, 4]
        {
            { 1.0000, 0,      0,      0      },
            { 1.3617, 0,      0,      0      },
            { 0.7560, 0.9996, 0,      0      },
            { 1.3397, 0.7743, 0,      0      },
            { 0.6656, 1.1402, 0.6216, 0      },
            { 1.2217, 0.9686, 0.5131, 0      },
            { 0.5937, 1.0944, 0.8304, 0.4332 },
            { 1.1112, 0.9754, 0.7202, 0.3728 },
        };

        /// <summary>
        /// Bessel 各节的 b, 一阶节为 0
        /// </summary>
        public static readonly double[,] fBesselCoefB = new double[8, 4]
        {
            { 0,      0,      0,      0      },
            { 0.6180, 0,      0,      0      },
            { 0,      0.4772, 0,      0      },
            { 0.4889, 0.3890, 0,      0      },
            { 0,      0.4128, 0.3245, 0      },
            { 0.3887, 0.3505, 0.2756, 0      },
            { 0,      0.3395, 0.3011, 0.2381 },
            { 0.3162, 0.2979, 0.2621, 0.2087 },
        };
    }
}
