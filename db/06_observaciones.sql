-- DAObservacion, DADetalleObservacion, DAMaestroObservacion.

-- Cod_InfObs 0 makes a new report under a generated key; a stored key updates it. Returns the key.
CREATE FUNCTION sp_insertObservacion("Cod_InfObs" int, "Cod_RDC" int, "Nro_Obs" int,
    "Nro_ContCamb" int, "Nro_Pend" int, "Nro_Soluc" int, "Nro_NoAplica" int,
    "usuario_creacion" int, "usuario_modificacion" int)
RETURNS int LANGUAGE plpgsql AS $$
DECLARE
    clave int;
BEGIN
    UPDATE observacion SET Cod_RDC = "Cod_RDC", Nro_Obs = "Nro_Obs", Nro_ContCamb = "Nro_ContCamb",
        Nro_Pend = "Nro_Pend", Nro_Soluc = "Nro_Soluc", Nro_NoAplica = "Nro_NoAplica",
        usuario_modificacion = sp_insertObservacion.usuario_modificacion
    WHERE Cod_InfObs = "Cod_InfObs"
    RETURNING Cod_InfObs INTO clave;
    IF clave IS NULL THEN
        INSERT INTO observacion (Cod_RDC, Nro_Obs, Nro_ContCamb, Nro_Pend, Nro_Soluc, Nro_NoAplica,
            usuario_creacion, usuario_modificacion)
        VALUES ("Cod_RDC", "Nro_Obs", "Nro_ContCamb", "Nro_Pend", "Nro_Soluc", "Nro_NoAplica",
            sp_insertObservacion.usuario_creacion, sp_insertObservacion.usuario_modificacion)
        RETURNING Cod_InfObs INTO clave;
    END IF;
    RETURN clave;
END
$$;
