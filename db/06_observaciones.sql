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

CREATE FUNCTION sp_Auditoria_Observacion("Cod_InfObs" int, "usuario_modificacion" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO auditoria (tabla, codigo, usuario_modificacion)
    VALUES ('observacion', "Cod_InfObs", sp_Auditoria_Observacion.usuario_modificacion)
$$;

-- @criterio is the RDC's key; 0 gives all.
CREATE FUNCTION sp_ObtenerTodosObservacion("criterio" int)
RETURNS SETOF observacion LANGUAGE sql AS $$
    SELECT * FROM observacion
    WHERE sp_ObtenerTodosObservacion.criterio = 0 OR Cod_RDC = sp_ObtenerTodosObservacion.criterio
    ORDER BY Cod_InfObs
$$;

CREATE FUNCTION sp_ObtenerUnoObservacion("Cod_InfObs" int)
RETURNS SETOF observacion LANGUAGE sql AS $$
    SELECT * FROM observacion WHERE Cod_InfObs = "Cod_InfObs"
$$;

CREATE FUNCTION sp_ObtenerUnoObservacionXCodRDC("Cod_RDC" int)
RETURNS SETOF observacion LANGUAGE sql AS $$
    SELECT * FROM observacion WHERE Cod_RDC = "Cod_RDC" ORDER BY Cod_InfObs
$$;

-- The observations found, counted by type (the return reason), whose Fec_Obs lies between
-- @Fecha_ini and @Fecha_fin; @modulo 0 gives all modules.
CREATE FUNCTION sp_ReporteMotivoDevoluciones("Fecha_ini" timestamp, "Fecha_fin" timestamp, "modulo" int)
RETURNS TABLE (Tipo int, Cantidad int) LANGUAGE sql AS $$
    SELECT d.Tipo, count(*)::int FROM detalle_observacion d
    WHERE d.Fec_Obs BETWEEN "Fecha_ini" AND "Fecha_fin"
      AND (sp_ReporteMotivoDevoluciones.modulo = 0 OR d.Modulo = sp_ReporteMotivoDevoluciones.modulo)
    GROUP BY d.Tipo
    ORDER BY d.Tipo
$$;

-- A stored (Cod_InfObs, Nro_Caso) is updated; its reply stays.
CREATE FUNCTION sp_insertDetalleObservacion("Cod_InfObs" int, "Nro_Caso" int, "Fec_Obs" timestamp,
    "Modulo" int, "Desc_Obs" text, "Usuario_Obs" int, "Tipo" int, "Estado" int,
    "Fec_Sol" timestamp, "Accion_Tomar" text)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO detalle_observacion (Cod_InfObs, Nro_Caso, Fec_Obs, Modulo, Desc_Obs, Usuario_Obs,
        Tipo, Estado, Fec_Sol, Accion_Tomar)
    VALUES ("Cod_InfObs", "Nro_Caso", "Fec_Obs", "Modulo", "Desc_Obs", "Usuario_Obs", "Tipo",
        "Estado", "Fec_Sol", "Accion_Tomar")
    ON CONFLICT (Cod_InfObs, Nro_Caso) DO UPDATE
    SET Fec_Obs = EXCLUDED.Fec_Obs, Modulo = EXCLUDED.Modulo, Desc_Obs = EXCLUDED.Desc_Obs,
        Usuario_Obs = EXCLUDED.Usuario_Obs, Tipo = EXCLUDED.Tipo, Estado = EXCLUDED.Estado,
        Fec_Sol = EXCLUDED.Fec_Sol, Accion_Tomar = EXCLUDED.Accion_Tomar
$$;

CREATE FUNCTION sp_ObtenerDetalleObservacion("Cod_InfObs" int)
RETURNS SETOF detalle_observacion LANGUAGE sql AS $$
    SELECT * FROM detalle_observacion WHERE Cod_InfObs = "Cod_InfObs" ORDER BY Nro_Caso
$$;

-- The reply goes on every observation of the case, in whichever report.
CREATE FUNCTION sp_ActualizarReplica("NroCaso" int, "Replica" text)
RETURNS void LANGUAGE sql AS $$
    UPDATE detalle_observacion SET Replica = "Replica" WHERE Nro_Caso = "NroCaso"
$$;

CREATE FUNCTION sp_ObtenerDatosDetalleObservacion("NroCaso" int)
RETURNS SETOF detalle_observacion LANGUAGE sql AS $$
    SELECT * FROM detalle_observacion WHERE Nro_Caso = "NroCaso" ORDER BY Cod_InfObs
$$;

-- The observation reports (returns) made between @Fecha_ini and @Fecha_fin, per developer of
-- their RDC; @Cod_Desa 0 gives all.
CREATE FUNCTION sp_ReporteDevolucionesxProgramador("Fecha_ini" timestamp, "Fecha_fin" timestamp, "Cod_Desa" int)
RETURNS TABLE (Cod_Desa int, Nombres text, Devoluciones int) LANGUAGE sql AS $$
    SELECT r.Cod_Desa, u.Nombres, count(*)::int
    FROM observacion o
    JOIN rdc r ON r.Cod_Rdc = o.Cod_RDC
    LEFT JOIN usuario u ON u.UsuarioId = r.Cod_Desa
    WHERE o.fecha_creacion BETWEEN "Fecha_ini" AND "Fecha_fin"
      AND ("Cod_Desa" = 0 OR r.Cod_Desa = "Cod_Desa")
    GROUP BY r.Cod_Desa, u.Nombres
    ORDER BY u.Nombres, r.Cod_Desa
$$;

-- Nro_Obs 0 makes a new catalogue entry under a generated key; a stored key updates it. Returns the key.
CREATE FUNCTION sp_InsertarMaestroObservacion("Nro_Obs" int, "Desc_Obs" text, "Modulo" int,
    "Tipo" int, "usuario_creacion" int, "usuario_modificacion" int)
RETURNS int LANGUAGE plpgsql AS $$
DECLARE
    clave int;
BEGIN
    UPDATE maestro_observacion SET Desc_Obs = "Desc_Obs", Modulo = "Modulo", Tipo = "Tipo",
        usuario_modificacion = sp_InsertarMaestroObservacion.usuario_modificacion
    WHERE Nro_Obs = "Nro_Obs"
    RETURNING Nro_Obs INTO clave;
    IF clave IS NULL THEN
        INSERT INTO maestro_observacion (Desc_Obs, Modulo, Tipo, usuario_creacion, usuario_modificacion)
        VALUES ("Desc_Obs", "Modulo", "Tipo", sp_InsertarMaestroObservacion.usuario_creacion,
            sp_InsertarMaestroObservacion.usuario_modificacion)
        RETURNING Nro_Obs INTO clave;
    END IF;
    RETURN clave;
END
$$;

CREATE FUNCTION sp_Auditoria_MaestroObservacion("Nro_Obs" int, "usuario_modificacion" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO auditoria (tabla, codigo, usuario_modificacion)
    VALUES ('maestro_observacion', "Nro_Obs", sp_Auditoria_MaestroObservacion.usuario_modificacion)
$$;

-- @Nro_Obs 0 gives the whole catalogue.
CREATE FUNCTION sp_ObtenerMaestroObservacion("Nro_Obs" int)
RETURNS SETOF maestro_observacion LANGUAGE sql AS $$
    SELECT * FROM maestro_observacion WHERE "Nro_Obs" = 0 OR Nro_Obs = "Nro_Obs" ORDER BY Nro_Obs
$$;
