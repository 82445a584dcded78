/*
 * Names four rendering modes: styled, styled box, gradient and simple.
 */
namespace Zenvodor.Controls
{
	public enum ToolBoxRenderingMode
	{
		Styled,
		StyledBox,
		Gradient,
		Simple
	}
}
