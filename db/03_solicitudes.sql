-- DASolicitud, DAGantt, DAFuente, DASolicitudFuente, DAHistorialFuente, DADetalleSolicitudFuente.

-- Cod_Sol 0 makes a new request under a generated key; a stored key updates that request.
CREATE FUNCTION sp_InsertarSolicitud("Cod_Sol" int, "Fec_Cam" timestamp, "Fec_Sol" timestamp,
    "Desc_Cam" text, "Mot_Cam" text, "Est_Sol" int, "Cod_CCNN" int, "usuario_creacion" int,
    "usuario_modificacion" int)
RETURNS void LANGUAGE plpgsql AS $$
BEGIN
    UPDATE solicitud SET Fec_Cam = "Fec_Cam", Fec_Sol = "Fec_Sol", Desc_Cam = "Desc_Cam",
        Mot_Cam = "Mot_Cam", Est_Sol = "Est_Sol", Cod_CCNN = "Cod_CCNN",
        usuario_modificacion = sp_InsertarSolicitud.usuario_modificacion
    WHERE Cod_Sol = "Cod_Sol";
    IF NOT FOUND THEN
        INSERT INTO solicitud (Fec_Cam, Fec_Sol, Desc_Cam, Mot_Cam, Est_Sol, Cod_CCNN,
            usuario_creacion, usuario_modificacion)
        VALUES ("Fec_Cam", "Fec_Sol", "Desc_Cam", "Mot_Cam", "Est_Sol", "Cod_CCNN",
            sp_InsertarSolicitud.usuario_creacion, sp_InsertarSolicitud.usuario_modificacion);
    END IF;
END
$$;

-- @SolicitudId and @Est_Sol narrow the list; 0 gives all.
CREATE FUNCTION sp_ObtenerTodosSolicitud("SolicitudId" int, "Est_Sol" int)
RETURNS SETOF solicitud LANGUAGE sql AS $$
    SELECT * FROM solicitud
    WHERE ("SolicitudId" = 0 OR Cod_Sol = "SolicitudId") AND ("Est_Sol" = 0 OR Est_Sol = "Est_Sol")
    ORDER BY Cod_Sol
$$;

CREATE FUNCTION sp_ActualizarEstadoSolicitud("Cod_Sol" int, "Est_Sol" int)
RETURNS void LANGUAGE sql AS $$
    UPDATE solicitud SET Est_Sol = "Est_Sol" WHERE Cod_Sol = "Cod_Sol"
$$;

CREATE FUNCTION sp_insertFuente("Nom_Fue" text, "Tipo_Fue" text, "Ext_Fue" text, "Nro_Version" int,
    "Fec_Ejec" timestamp, "Fec_Pase" timestamp, "Ruta_Destino" text, "Est_Fue" int, "Est_Prod" int)
RETURNS void LANGUAGE sql AS $$
    INSERT INTO fuente (Nom_Fue, Tipo_Fue, Ext_Fue, Nro_Version, Fec_Ejec, Fec_Pase, Ruta_Destino, Est_Fue, Est_Prod)
    VALUES ("Nom_Fue", "Tipo_Fue", "Ext_Fue", "Nro_Version", "Fec_Ejec", "Fec_Pase", "Ruta_Destino", "Est_Fue", "Est_Prod")
$$;

-- @criterio matches the source name anywhere; null or empty gives all.
CREATE FUNCTION sp_ObtenerTodosFuente("criterio" text)
RETURNS SETOF fuente LANGUAGE sql AS $$
    SELECT * FROM fuente
    WHERE coalesce("criterio", '') = '' OR Nom_Fue ILIKE '%' || "criterio" || '%'
    ORDER BY Nom_Fue
$$;
