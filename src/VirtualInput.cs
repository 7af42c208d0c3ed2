/*
 * Turns the first touch into virtual key flags. A move whose delta exceeds precisao on an axis
 * sets that direction, possibly two at once; a zero-delta move repeats the last flags; a touch
 * that ends right after beginning reports Fire. State persists in static fields between calls.
 */
using System;
using UnityEngine;

[Flags]
public enum teclas
{
    Nenhuma = 0x00,
    Up = 1 << 0,
    Right = 1 << 1,
    Down = 1 << 2,
    Left = 1 << 3,
    Fire = 1 << 4
}

public class VirtualInput : MonoBehaviour
{
    /// <summary>
    /// Dead zone per frame: a delta of (2, -1) sets only Right, since 1 is below 1.75.
    /// </summary>
    static float precisao = 1.75f;
    static Vector2 posicao = Vector2.zero;
    static teclas ultimasTeclas = teclas.Nenhuma;
    static TouchPhase eventoAnterior = TouchPhase.Began;

    public static teclas TeclasPressionadas()
    {
        teclas pressionadas = teclas.Nenhuma;

        if (Input.touchCount > 0)
        {

            Touch t = Input.GetTouch(0);

            if (t.phase == TouchPhase.Began)
            {
                eventoAnterior = TouchPhase.Began;

            }
            else if (t.phase == TouchPhase.Moved)
            {
                eventoAnterior = TouchPhase.Moved;

                posicao = t.deltaPosition;

                if (posicao != Vector2.zero)
                {
                    if (posicao.x > precisao) pressionadas |= teclas.Right;
                    if (posicao.x < -precisao) pressionadas |= teclas.Left;

                    if (posicao.y > precisao) pressionadas |= teclas.Up;
                    if (posicao.y < -precisao) pressionadas |= teclas.Down;

                    ultimasTeclas = pressionadas;
                }
                else
                {
                    pressionadas = ultimasTeclas;
                }
            }
            else if (t.phase == TouchPhase.Ended)
            {
                // Fire only when no Moved phase came between Began and Ended.
                if (eventoAnterior == TouchPhase.Began)
                {
                    eventoAnterior = TouchPhase.Ended;
                    pressionadas = teclas.Fire;
                }
            }
        }

        return pressionadas;
    }
}
