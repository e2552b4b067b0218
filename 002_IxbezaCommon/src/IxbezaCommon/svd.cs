namespace EltaFen
{
	/* 从Numerical RecipesGet 矩阵奇异值分解算法,得到3个矩阵U, V矩阵, 行数和列数均为原矩阵列数, 对角线元素是奇异值, 余者为0. */
	public class svd
    {
		/* 这一段代码源自Numerical Recipes, 用来做奇异值分解 */
		//output: W, U, V; 
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void svdcmp(double[,] a, out double[] w, out double[,] v)
        {
            w = default;
            v = default;
        }
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static double Pythag(double a, double b)
            => 0;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static double Sign(double a, double b)
            => 0;
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public svd()
        {
        }
	}
}
